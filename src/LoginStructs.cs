/*
 * Serializable data classes whose public field names mirror the snake_case keys of PayPal REST
 * payment JSON: a create-payment request, an error body, an execute-payment request carrying the
 * payer id, and an access-token response. Each nested JSON object gets its own nested class.
 */
using System.Collections.Generic;

[System.Serializable]
public class PayPalCreatePaymentJsonRequest
{
    [System.Serializable] public class Payer { public string payment_method; }
    [System.Serializable] public class Amount { public string total; public string currency; }
    /// <summary>
    /// Quantity and price are strings, so callers must format the numbers themselves before
    /// serialization.
    /// </summary>
    [System.Serializable] public class Item { public string name; public string description; public string quantity; public string price; public string currency; }
    [System.Serializable] public class ItemList { public List<Item> items; }
    [System.Serializable] public class Transaction { public Amount amount; public ItemList item_list; public string description; public string invoice_number; }
    [System.Serializable] public class RedirectUrls { public string return_url; public string cancel_url; }
    public string intent;
    public Payer payer;
    public List<Transaction> transactions;
    public RedirectUrls redirect_urls;
}

[System.Serializable]
public class PayPalErrorJsonResponse
{
    [System.Serializable] public class Detail { public string field; public string issue; }
    public string name;
    public string message;
    public string information_link;
    public string debug_id;
    public List<Detail> details;
}

[System.Serializable]
public class PayPalExecutePaymentJsonRequest
{
    public string payer_id;
}

[System.Serializable]
public class PayPalGetAccessTokenJsonResponse
{
    public string scope;
    public string access_token;
    public string token_type;
    public string app_id;
    /// <summary>
    /// The expiry is kept as a string and must be parsed before any time arithmetic.
    /// </summary>
    public string expires_in;
}
