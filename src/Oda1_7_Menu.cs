using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The ODA's screens, children of this object by name: "Menu" (one button a challenge, in the
/// order of Scenarios after Menu), "Reto1", "Reto2", "Reto3", "RetoFinal", and the drop-down
/// ("DropDown"). The challenges find their UI under the static roots, set in Awake so that they
/// are there for every Start.
/// </summary>
public class Oda1_7_Menu : MonoBehaviour
{
    public enum Scenarios { Menu, Reto1, Reto2, Reto3, RetoFinal }

    public static GameObject Reto1GameObject;
    public static GameObject Reto3GameObject;
    public static GameObject RetoFinalGameObject;
    public static GameObject DropDownGameObject;

    static GameObject MenuGameObject;
    static GameObject Reto2GameObject;

    void Awake()
    {
        MenuGameObject = transform.Find("Menu").gameObject;
        Reto1GameObject = transform.Find("Reto1").gameObject;
        Reto2GameObject = transform.Find("Reto2").gameObject;
        Reto3GameObject = transform.Find("Reto3").gameObject;
        RetoFinalGameObject = transform.Find("RetoFinal").gameObject;
        DropDownGameObject = transform.Find("DropDown").gameObject;
    }

    void Start()
    {
        Oda1_7_DropDownMenu dropDownMenu = GetComponent<Oda1_7_DropDownMenu>();
        Scenarios[] retos = { Scenarios.Reto1, Scenarios.Reto2, Scenarios.Reto3, Scenarios.RetoFinal };
        for (int i = 0; i < retos.Length; i++)
        {
            Scenarios reto = retos[i];
            MenuGameObject.transform.GetChild(i).GetComponent<Button>().onClick.AddListener(() =>
            {
                GoToScenarioStaticMethod(reto);
                dropDownMenu.ShowPopUp(reto);
            });
        }
        GoToScenarioStaticMethod(Scenarios.Menu);
    }

    /// <summary>
    /// Shows the scenario's screen and hides the others. Back at the menu the game runs again:
    /// a challenge may have left timeScale at 0.
    /// </summary>
    public static void GoToScenarioStaticMethod(Scenarios scenario)
    {
        MenuGameObject.SetActive(scenario == Scenarios.Menu);
        Reto1GameObject.SetActive(scenario == Scenarios.Reto1);
        Reto2GameObject.SetActive(scenario == Scenarios.Reto2);
        Reto3GameObject.SetActive(scenario == Scenarios.Reto3);
        RetoFinalGameObject.SetActive(scenario == Scenarios.RetoFinal);
        if (scenario == Scenarios.Menu)
        {
            Time.timeScale = 1;
        }
    }
}
