/*
 * Runs a three-step purchase paid in stars. Clicking a priced button first picks an animal, then
 * food whose button name must match that animal, then a people option. Each purchase subtracts the
 * price from the button's Precio label, disables every button in that group and reveals the next
 * group. After the third purchase the animal's name is stored in animalSeleccionado and the menu
 * advances. Clicks the player cannot afford open a popup for the current step, and popup buttons
 * close their popup, some also moving the menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class Noda5Pantalla16 : MonoBehaviour,Noda5Pantalla
{
    Noda5RMenu menu;

    Transform nivel;
    Transform pops;
    Transform actividad, animalSeleccion;

    /// <summary>
    /// Step counter: 0 is the animal, 1 the food, 2 the people. Reaching 3 ends the level.
    /// </summary>
    int seleccion;   
    /// <summary>
    /// Read by Noda5Pantalla18 to show the chosen animal. Stays Aguila until the third purchase.
    /// </summary>
    public string animalSeleccionado = "Aguila";

    void Start()
    {
    }

    public void Inicio()
    {
        nivel = transform.Find("Canvas").Find("16");
        pops = nivel.Find("Pops");
        menu = GetComponent<Noda5RMenu>();
        actividad = nivel.Find("Actividad");
        agregarMetodos();
    }
    void agregarMetodos()
    {
        foreach (var item in pops.GetComponentsInChildren<UnityEngine.UI.Button>(true))
        {
            var btn = item;
            btn.onClick.AddListener(() =>
            {
                btn.transform.parent.gameObject.SetActive(false);

                if (btn.transform.parent.name == "PopFinal")
                {                    
                    menu.SiguienteNivel();                         
                    menu.ReproducirSonido("TerminarReto");
                }
                // && binds tighter than ||, so closing PopComida2 always goes to level 2, while
                // PopPersonas does so only with fewer than 5 stars.
                if(btn.transform.parent.name == "PopComida2" || btn.transform.parent.name == "PopPersonas" && menu.marcador.Estrellas < 5)
                {
                    menu.SiguienteNivel(2);
                    menu.reproducirMusicaFondo("Sound_aventuraviajereto");
                }
            });
        }

        foreach (var item in actividad.GetComponentsInChildren<Button>(true))
        {
            var btn = item;
            btn.onClick.AddListener(() =>
            {
                // The Precio text must parse as an integer, or int.Parse throws. Example: 7 stars
                // and price 3 passes, and 4 remain after PerderEstrella.
                if(menu.marcador.Estrellas >= int.Parse(btn.transform.Find("Precio").GetComponent<Text>().text))
                {
                    // At the food step the button's name must equal the chosen animal's name. A
                    // mismatch costs nothing and shows PopComida.
                    if (seleccion == 1 && animalSeleccion.name != btn.name)
                    {
                        pops.Find("PopComida").gameObject.SetActive(true);
                        menu.ReproducirSonido("Error");
                        return;
                    }

                    menu.marcador.PerderEstrella(int.Parse(btn.transform.Find("Precio").GetComponent<Text>().text));

                    // Destroys the Button components, not the objects, for every button under the
                    // clicked one's parent, the clicked one included, so that group cannot be
                    // bought again.
                    foreach (var item2 in btn.transform.parent.GetComponentsInChildren<Button>(true))
                    {
                        var btn2 = item2;
                        Destroy(btn2);
                    }

                    switch (seleccion)
                    {
                        case 0:
                            // Remembered so the food step can compare names and the last step can
                            // store the name.
                            animalSeleccion = btn.transform;
                            actividad.Find("Comida").gameObject.SetActive(true);                            
                            break;
                        case 1:
                            actividad.Find("Personas").gameObject.SetActive(true);
                            break;
                    }

                    seleccion++;

                    if (seleccion == 3)
                    {
                        animalSeleccionado = animalSeleccion.name;

                        menu.SiguienteNivel();
                        menu.reproducirMusicaFondo("Sound_aventuraviajereto");
                    }
                }
                else
                {
                    // At step 0 an unaffordable click only plays the error sound.
                    if (seleccion == 1)
                    {
                        pops.Find("PopComida2").gameObject.SetActive(true);
                    }
                    if (seleccion == 2)
                    {
                        pops.Find("PopPersonas").gameObject.SetActive(true);
                    }

                    menu.ReproducirSonido("Error");
                }
                   
            });
        }
    }

    void mostarPop()
    {
        pops.Find("Pop2").gameObject.SetActive(true);
    }

    void Update()
    {
    }
}
