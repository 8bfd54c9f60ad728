/*
 * Sets up a start screen: on Start it finds three child canvases, points each at the main camera,
 * and wires the enter button so that clicking it hides the start canvas and shows the menu and
 * generic UI.
 */
using UnityEngine;
using UnityEngine.UI;

public class Oda1_9TInicio_ODA09 : MonoBehaviour
{
    private GameObject inicio, menu, genericUI;
    private Button btnEntrar;

    void Start()
    {
        inicio = transform.Find("inicio").gameObject;
        inicio.GetComponent<Canvas>().worldCamera = Camera.main;

        menu = transform.Find("menu").gameObject;
        menu.GetComponent<Canvas>().worldCamera = Camera.main;

        genericUI = transform.Find("genericUI").gameObject;
        genericUI.GetComponent<Canvas>().worldCamera = Camera.main;

        btnEntrar = inicio.transform.Find("btnEntrar").GetComponent<Button>();
        btnEntrar.onClick.AddListener(() => abrirMenu());

        // These defaults are written only when the keys are missing, so values already stored in
        // PlayerPrefs are kept.
        if (!PlayerPrefs.HasKey("IdMiembro")) PlayerPrefs.SetInt("IdMiembro", 0);
        if (!PlayerPrefs.HasKey("IdOda")) PlayerPrefs.SetInt("IdOda", 14);
    }

    void abrirMenu()
    {
        inicio.SetActive(false);
        menu.SetActive(true);
        genericUI.SetActive(true);
    }
}
