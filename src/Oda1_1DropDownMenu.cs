/*
 * Drives the drop-down menu inside the GenericUI canvas. Start finds its buttons, animator and
 * pop-up images by fixed child positions and wires each button to a handler. Update shows the
 * inicio button while any of the five challenge components has a retoActivo, and shows the exit
 * button otherwise. The inicio handler clears all five retoActivo fields, reopens the main menu
 * through Oda1_1TMenu and flips the panel state, while exit reloads the current scene.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Oda1_1DropDownMenu : MonoBehaviour
{
    Oda1_1TMenu menuScript;
    GameObject dropDownMenuGameObject;

    /// <summary>
    /// Tracks the panel state that is mirrored into the animator's Opened flag; it starts false, so
    /// the first toggle opens the panel.
    /// </summary>
    private bool openMenu;

    Animator menuAnimator;

    Button toggleMenuButton;
    Button closePopUpButton;
    Button btnSalir;

    GameObject imgFichaTecnicaGameObject;
    GameObject imgCreditosGameObject;
    GameObject imgGlosarioGameObject;

    Button fichaTecnicaButton;
    Button creditosButton;
    Button glosarioButton;
    Button inicioButton;

    void Start()
    {
        menuScript = transform.GetComponent<Oda1_1TMenu>();
        dropDownMenuGameObject = transform.Find("GenericUI").Find("dropDownMenu").gameObject;

        // Lookups use child indexes, so dropDownMenu must keep this order: the toggle button at 0,
        // with the animated panel as its first child, then the pop-up overlay button at 1;
        // reordering children breaks these references.
        toggleMenuButton = dropDownMenuGameObject.transform.GetChild(0).GetComponent<Button>();
        menuAnimator = dropDownMenuGameObject.transform.GetChild(0).GetChild(0).GetComponent<Animator>();
        closePopUpButton = dropDownMenuGameObject.transform.GetChild(1).GetComponent<Button>();

        // The overlay's first child holds the technical sheet, credits and glossary images at
        // indexes 0, 1 and 2.
        imgFichaTecnicaGameObject = closePopUpButton.transform.GetChild(0).GetChild(0).gameObject;
        imgCreditosGameObject = closePopUpButton.transform.GetChild(0).GetChild(1).gameObject;
        imgGlosarioGameObject = closePopUpButton.transform.GetChild(0).GetChild(2).gameObject;

        // Panel children 0 to 4 must stay in this order, since each index is bound to a fixed
        // handler below.
        fichaTecnicaButton = menuAnimator.transform.GetChild(0).GetComponent<Button>();
        creditosButton = menuAnimator.transform.GetChild(1).GetComponent<Button>();
        glosarioButton = menuAnimator.transform.GetChild(2).GetComponent<Button>();
        inicioButton = menuAnimator.transform.GetChild(3).GetComponent<Button>();
        btnSalir = menuAnimator.transform.GetChild(4).GetComponent<Button>();

        toggleMenuButton.onClick.AddListener(ToggleMenu);
        closePopUpButton.onClick.AddListener(ClosePopUps);

        fichaTecnicaButton.onClick.AddListener(() => { OpenPopUp("Ficha_Tecnica"); });
        creditosButton.onClick.AddListener(() => { OpenPopUp("Creditos"); });
        glosarioButton.onClick.AddListener(() => { OpenPopUp("Glosario"); });
        inicioButton.onClick.AddListener(() => { GoToInicio(); });
        // Reloading the active scene by its own name restarts the whole scene and discards its
        // in-memory state.
        btnSalir.onClick.AddListener(() => { SceneManager.LoadScene(SceneManager.GetActiveScene().name); });
    }

    void Update()
    {
        // Polled every frame, so the two buttons follow retoActivo without other code calling in;
        // all five challenge components must sit on this GameObject.
        if( transform.GetComponent<Oda1_1Reto1>().retoActivo != null || transform.GetComponent<Oda1_1Reto2>().retoActivo != null ||
            transform.GetComponent<Oda1_1Reto3>().retoActivo != null || transform.GetComponent<Oda1_1Reto4>().retoActivo != null ||
            transform.GetComponent<Oda1_1RetoFinal>().retoActivo != null)
        {
            inicioButton.gameObject.SetActive(true);
            btnSalir.gameObject.SetActive(false);
        }
        else
        {
            inicioButton.gameObject.SetActive(false);
            btnSalir.gameObject.SetActive(true);
        }
    }

    void GoToInicio()
    {
        transform.GetComponent<Oda1_1Reto1>().retoActivo = null;
        transform.GetComponent<Oda1_1Reto2>().retoActivo = null;
        transform.GetComponent<Oda1_1Reto3>().retoActivo = null;
        transform.GetComponent<Oda1_1Reto4>().retoActivo = null;
        transform.GetComponent<Oda1_1RetoFinal>().retoActivo = null;

        menuScript.abrirMenu();
        ToggleMenu();
    }

    private void OpenPopUp(String popUpName)
    {
        closePopUpButton.gameObject.SetActive(true);
        // A name other than the three known ones shows only the overlay, with no image.
        if (popUpName == "Ficha_Tecnica") { imgFichaTecnicaGameObject.SetActive(true); } else if (popUpName == "Creditos") { imgCreditosGameObject.SetActive(true); } else if (popUpName == "Glosario") { imgGlosarioGameObject.SetActive(true); }
    }

    private void ClosePopUps()
    {
        imgFichaTecnicaGameObject.SetActive(false);
        imgCreditosGameObject.SetActive(false);
        imgGlosarioGameObject.SetActive(false);
        closePopUpButton.gameObject.SetActive(false);
    }

    private void ToggleMenu()
    {
        openMenu = !openMenu;
        menuAnimator.SetBool("Opened", openMenu);
    }

}
