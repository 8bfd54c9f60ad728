using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The challenges' opening popups, children of "PopUps" named after their scenario. A popup's
/// button (on itself) closes it and starts its challenge; Reto 2 has no script here, so its
/// popup only closes.
/// </summary>
public class Oda1_7_DropDownMenu : MonoBehaviour
{
    GameObject popUpsGameObject;

    void Start()
    {
        popUpsGameObject = transform.Find("PopUps").gameObject;

        foreach (Oda1_7_Menu.Scenarios scenario in new[] { Oda1_7_Menu.Scenarios.Reto1, Oda1_7_Menu.Scenarios.Reto2, Oda1_7_Menu.Scenarios.Reto3, Oda1_7_Menu.Scenarios.RetoFinal })
        {
            GameObject popUp = popUpsGameObject.transform.Find(scenario.ToString()).gameObject;
            popUp.GetComponent<Button>().onClick.AddListener(() =>
            {
                popUp.SetActive(false);
                StartScenario(scenario);
            });
            popUp.SetActive(false);
        }
    }

    /// <summary>
    /// Opens the scenario's popup over its screen. Reto 3 is cleared and held still
    /// (ActivaReto3) until the popup is closed.
    /// </summary>
    public void ShowPopUp(Oda1_7_Menu.Scenarios scenario)
    {
        if (scenario == Oda1_7_Menu.Scenarios.Reto3)
        {
            GetComponent<Oda1_7_Reto3>().ActivaReto3();
        }
        popUpsGameObject.transform.Find(scenario.ToString()).gameObject.SetActive(true);
    }

    void StartScenario(Oda1_7_Menu.Scenarios scenario)
    {
        switch (scenario)
        {
            case Oda1_7_Menu.Scenarios.Reto1:
                GetComponent<Oda1_7_Reto1>().StartReto();
                break;
            case Oda1_7_Menu.Scenarios.Reto3:
                GetComponent<Oda1_7_Reto3>().StartReto();
                break;
            case Oda1_7_Menu.Scenarios.RetoFinal:
                GetComponent<Oda1_7_RetoFinal>().StartReto();
                break;
        }
    }
}
