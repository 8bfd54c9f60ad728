/*
 * Tests of the licence shop. Home lists the server's packages, and tapping one opens the Licencias
 * scene with its licences, payment types and store products. Selection keeps one licence and one
 * payment type checked, and a purchase succeeds or fails depending on
 * UnityPurchasing.NextPurchasePaid. OpenShop and Buy drive the UI by calling handlers by name, and
 * HasAccess checks the server's access list for the granted package. The paid tests set
 * NextPurchasePaid before calling Buy.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class ShopTests
{
    static string AlertText()
    {
        return Object.FindObjectsOfType<Alerta>().Last().message.text;
    }

    /// <summary>Signs in and taps the package's row in Home: its shop.</summary>
    static void OpenShop(World world, string titulo)
    {
        world.SignIn();
        world.Frames(2);
        FilaPaquete row = Object.FindObjectsOfType<FilaPaquete>().First(r => r.title.text == titulo);
        // The row's click handler is called by name with its own tk2dUIItem. Three frames then let
        // the Licencias scene load.
        Engine.CallByName(row, "click", row.GetComponent<tk2dUIItem>());
        world.Frames(3);
    }

    /// <summary>Chooses the store's licence of that many users and taps buy.</summary>
    static void Buy(World world, int usuarios)
    {
        // Selects the store product whose cantUsuarios matches through toogleSelected, then taps
        // buy. Four frames give the purchase time to report.
        LicenciasIAP row = Object.FindObjectsOfType<LicenciasIAP>().First(r => r.cantUsuarios == usuarios);
        Engine.CallByName(row, "toogleSelected", row.GetComponent<tk2dUIItem>());
        world.Tk("Licencias", "upComprar");
        world.Frames(4);
    }

    /// <summary>
    /// Looks up the package's id by its title and checks whether the server's Accesos hold it for
    /// user 1.
    /// </summary>
    static bool HasAccess(World world, string titulo)
    {
        int id = world.Server.Paquetes.First(p => p.titulo == titulo).idPaquete;
        return world.Server.Accesos.Any(a => a.usuario == 1 && a.idPaquete == id);
    }

    [Fact]
    public void HomeListsThePackagesTheServerOffers()
    {
        using var world = new World();
        world.SignIn();
        world.Frames(2);
        var rows = Object.FindObjectsOfType<FilaPaquete>();
        // The rows must show the titles in the same order as the server's Paquetes.
        Assert.Equal(world.Server.Paquetes.Select(p => p.titulo), rows.Select(r => r.title.text));
        Assert.Equal("Estaciones didácticas de Matemáticas.", rows[1].description.text);
    }

    [Fact]
    public void APackagesRowOpensItsShopWithItsLicencesTypesAndStoreProducts()
    {
        using var world = new World();
        OpenShop(world, "Matemáticas");
        Assert.Equal("Licencias", Engine.ActiveScene);
        Assert.Equal("Matemáticas", Object.FindObjectOfType<Licencias>().titulo.text);
        var licencias = Object.FindObjectsOfType<FilaLicencia>();
        // The second licence row offers 10 users at $399.00.
        Assert.Equal(new[] { "10 Usuarios", "$399.00" }, new[] { licencias[1].usuarios.text, licencias[1].costo.text });
        Assert.Equal(4, licencias.Length);
        Assert.Equal(new[] { "Tienda de la app", "PayPal" }, Object.FindObjectsOfType<MetodoPago>().Select(t => t.usuarios.text));
        var productos = Object.FindObjectsOfType<LicenciasIAP>();
        Assert.Equal(new[] { "mat1", "mat10", "mat30", "mat50" }, productos.Select(p => p.identifier));
        Assert.Equal("1 Licencia", productos[0].numLic.text);
    }

    [Fact]
    public void ChoosingALicenceAndAPaymentTypeChecksOnlyThoseRows()
    {
        using var world = new World();
        OpenShop(world, "Español");
        // Selecting #0 and then #2 leaves only #2 selected and checked, and payment type #1 alone
        // is checked.
        world.Tk("containerLicencias/#0", "toogleSelected");
        world.Tk("containerLicencias/#2", "toogleSelected");
        world.Tk("containerTipos/#1", "toogleSelected");
        var licencias = Object.FindObjectsOfType<FilaLicencia>();
        Assert.Equal(new[] { false, false, true, false }, licencias.Select(l => l.selected));
        Assert.Equal(new[] { false, false, true, false }, licencias.Select(l => l.check.activeSelf));
        var tipos = Object.FindObjectsOfType<MetodoPago>();
        Assert.Equal(new[] { false, true }, tipos.Select(t => t.selected));
        Assert.Equal(new[] { false, true }, tipos.Select(t => t.check.activeSelf));
    }

    [Fact]
    public void AnUnpaidPurchaseShowsTheFailureAndGrantsNoLicence()
    {
        using var world = new World();
        OpenShop(world, "Matemáticas");
        Buy(world, 10);
        // Without NextPurchasePaid the purchase fails: an error alert appears, no access is
        // granted, and accepting the alert returns to Home.
        Assert.Equal("Error al comprar el producto, intenta de nuevo.", AlertText());
        Assert.False(HasAccess(world, "Matemáticas"));
        world.Tk("Alerta(Clone)", "upAceptar");
        world.Frames(1);
        Assert.Equal("Home", Engine.ActiveScene);
    }

    [Fact]
    public void APaidPurchaseLinksItsInvoiceAndGrantsThePackage()
    {
        using var world = new World();
        OpenShop(world, "Matemáticas");
        UnityPurchasing.NextPurchasePaid = true;
        Buy(world, 30);
        Assert.Equal("Compra registrada: Matemáticas, 30 usuarios.", AlertText());
        Assert.True(HasAccess(world, "Matemáticas"));
        world.Tk("Alerta(Clone)", "upAceptar");
        world.Frames(1);
        Assert.Equal("Home", Engine.ActiveScene);
    }

    [Fact]
    public void AnInvoiceIsLinkedOnlyOnce()
    {
        using var world = new World();
        OpenShop(world, "Español");
        UnityPurchasing.NextPurchasePaid = true;
        Buy(world, 1);
        // Calls ligarCompraPaypal(1) again after the paid purchase. The expected alert says the
        // invoice is already linked, and the scene is still Licencias.
        Camera.main.GetComponent<HomeGeneral>().ligarCompraPaypal(1);
        world.Frames(4);
        Assert.Equal("La factura ya está ligada a una compra.", AlertText());
        Assert.Equal("Licencias", Engine.ActiveScene);
    }
}
