/*
 * Moves the player from an index panel to a challenge menu, and from there into one of four
 * challenges or a final evaluation. Each entry method stores an inactive copy of this whole game
 * object in Clon, hides the menu, shows the chosen panel and starts background music on audios[0].
 * Challenges 3, 4 and the evaluation then enable their own components. Challenge 1 runs a timed
 * balloon, monkey and pop-up sequence, and correcto reveals feedback for a picked element,
 * choosing the layout by rand.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

public partial class Oda2_6Reto1 : MonoBehaviour
{
    /// <summary>
    /// Only swaps visibility: the index panel is hidden and the challenge menu shown.
    /// </summary>
    private void Entrar()
    {
        index.SetActive(false);
        retos.SetActive(true);
    }

    private void Reto1()
    {
        // The copy is made before any panel changes and is switched off at once, so it never runs
        // alongside this object.
        Clon = Instantiate(this.gameObject);
        Clon.SetActive(false);
        retos.SetActive(false);
        reto1.SetActive(true);
        // Invoke finds the method by its string name, so renaming globo1 breaks this one-second
        // delayed call without any compile error.
        Invoke("globo1", 1);
        playSound("Tropical_Jazz_Paradise", audios[0]);
    }

    private void Reto2()
    {
        Clon = Instantiate(this.gameObject);
        Clon.SetActive(false);
        retos.SetActive(false);
        reto2.SetActive(true);
        playSound("Tropical_Jazz_Paradise", audios[0]);
    }

    private void Reto3()
    {
        playSound("Tropical_Jazz_Paradise", audios[0]);
        Clon = Instantiate(this.gameObject);
        Clon.SetActive(false);
        retos.SetActive(false);
        reto3.SetActive(true);

        // The integer overload of Random.Range excludes its upper bound, so rand is only 0 or 1.
        // The same value goes to PlayerPrefs on both branches, replacing any earlier one.
        rand = UnityEngine.Random.Range(0, 2);
        if (!PlayerPrefs.HasKey("oda2_oda6_random"))
        {
            PlayerPrefs.SetInt("oda2_oda6_random", rand);
        }
        else
        {
            PlayerPrefs.SetInt("oda2_oda6_random", rand);
        }
        // rand 0 shows child "1" of pantalla9 and rand 1 shows child "2"; the panel's other
        // variant stays as it was.
        if (rand == 0)
        {
            reto3.transform.Find("pantalla9").Find("1").gameObject.SetActive(true);
        }
        else
        {
            reto3.transform.Find("pantalla9").Find("2").gameObject.SetActive(true);
        }

        // Challenge 3 logic lives in a separate component that this line enables after the panel
        // is set up.
        this.GetComponent<Oda2_6Reto3>().enabled = true;
    }

    private void Reto4()
    {
        playSound("Tropical_Jazz_Paradise", audios[0]);
        Clon = Instantiate(this.gameObject);
        Clon.SetActive(false);
        retos.SetActive(false);
        reto4.SetActive(true);

        this.GetComponent<Oda2_6Reto4>().enabled = true;
    }

    private void Evaluacion()
    {
        playSound("Fondo_evaluacion", audios[0]);
        audios[0].volume = 1;
        Clon = Instantiate(this.gameObject);
        Clon.SetActive(false);
        retos.SetActive(false);
        evaluacion.SetActive(true);

        this.GetComponent<Oda2_6RetoFinal>().enabled = true;

        // Missing PlayerPrefs keys give 0, so the IDs become "0" rather than failing.
        idMiembro = PlayerPrefs.GetInt("IdMiembro").ToString();
        idOda = PlayerPrefs.GetInt("IdOda").ToString();
        // Start time and date are held as formatted strings, for example "14:05" and "03-02-2024".
        tiempoInicio = DateTime.Now.ToString("HH:mm");
        fecha = DateTime.Now.ToString("dd-MM-yyyy");

    }

    #region GlOBO 

    /// <summary>
    /// Runs one second after Reto1. It shows the balloon, sets ciclo and starts the SpawnObjects
    /// coroutine.
    /// </summary>
    private void globo1()
    {
        audios[1].volume = 0.7f;
        playSound("bubble", audios[1]);
        reto1.transform.Find("pantalla3").Find("globo").gameObject.SetActive(true);
        ciclo = true;
        StartCoroutine(SpawnObjects());

        // The banana count defaults to 0 on first play; otherwise the saved value carries over
        // between sessions.
        if (!PlayerPrefs.HasKey("oda2_oda6_platanos"))
        {
            PlayerPrefs.SetInt("oda2_oda6_platanos", 0);
        }
        platanos = PlayerPrefs.GetInt("oda2_oda6_platanos");
    }

    /// <summary>
    /// Plays the monkey's laugh clip and animation, then chains to pop.
    /// </summary>
    private void mono()
    {
        audios[1].volume = 0.7f;
        playSound("mono_risa", audios[1]);
        reto1.transform.Find("pantalla3").Find("mono").GetComponent<Animator>().Play("risaMono");
        // The pop-up opens two seconds after the laugh starts, so the animation is seen first.
        base.Invoke("pop", 2f);
    }

    private void pop()
    {
        audios[1].volume = 0.7f;
        playSound("Sound_OpenPopUp", audios[1]);
        reto1.transform.Find("pantalla3").Find("pop").gameObject.SetActive(true);
    }

    #endregion

    /// <summary>
    /// Uses the name of the picked element in elem ("0" to "3") and the current rand to select a
    /// layout under pantalla5.
    /// </summary>
    private void correcto()
    {
        if (rand == 0)
        {
            // For layout 1 each element hides a different bench: 0 hides bench 2, 1 hides 3, 2
            // hides 0, 3 hides 1. The correct panel and the retro child with the element's own
            // name are then shown.
            if (elem.name == "0")
            {
                reto1.transform.Find("pantalla5").Find("1").Find("bancas").Find("2").gameObject.SetActive(false);
                reto1.transform.Find("pantalla5").Find("1").Find("correcto").gameObject.SetActive(true);
                reto1.transform.Find("pantalla5").Find("1").Find("correcto").Find("retro").Find("0").gameObject.SetActive(true);
            }
            else if (elem.name == "1")
            {
                reto1.transform.Find("pantalla5").Find("1").Find("bancas").Find("3").gameObject.SetActive(false);
                reto1.transform.Find("pantalla5").Find("1").Find("correcto").gameObject.SetActive(true);
                reto1.transform.Find("pantalla5").Find("1").Find("correcto").Find("retro").Find("1").gameObject.SetActive(true);
            }
            else if (elem.name == "2")
            {
                reto1.transform.Find("pantalla5").Find("1").Find("bancas").Find("0").gameObject.SetActive(false);
                reto1.transform.Find("pantalla5").Find("1").Find("correcto").gameObject.SetActive(true);
                reto1.transform.Find("pantalla5").Find("1").Find("correcto").Find("retro").Find("2").gameObject.SetActive(true);
            }
            else if (elem.name == "3")
            {
                reto1.transform.Find("pantalla5").Find("1").Find("bancas").Find("1").gameObject.SetActive(false);
                reto1.transform.Find("pantalla5").Find("1").Find("correcto").gameObject.SetActive(true);
                reto1.transform.Find("pantalla5").Find("1").Find("correcto").Find("retro").Find("3").gameObject.SetActive(true);
            }
        }
        else
        {
            // For layout 2 the bench order is reversed: 0 hides bench 3, 1 hides 2, 2 hides 1, 3
            // hides 0. Names outside "0" to "3" change nothing.
            if (elem.name == "0")
            {
                reto1.transform.Find("pantalla5").Find("2").Find("bancas").Find("3").gameObject.SetActive(false);
                reto1.transform.Find("pantalla5").Find("2").Find("correcto").gameObject.SetActive(true);
                reto1.transform.Find("pantalla5").Find("2").Find("correcto").Find("retro").Find("0").gameObject.SetActive(true);
            }
            else if (elem.name == "1")
            {
                reto1.transform.Find("pantalla5").Find("2").Find("bancas").Find("2").gameObject.SetActive(false);
                reto1.transform.Find("pantalla5").Find("2").Find("correcto").gameObject.SetActive(true);
                reto1.transform.Find("pantalla5").Find("2").Find("correcto").Find("retro").Find("1").gameObject.SetActive(true);
            }
            else if (elem.name == "2")
            {
                reto1.transform.Find("pantalla5").Find("2").Find("bancas").Find("1").gameObject.SetActive(false);
                reto1.transform.Find("pantalla5").Find("2").Find("correcto").gameObject.SetActive(true);
                reto1.transform.Find("pantalla5").Find("2").Find("correcto").Find("retro").Find("2").gameObject.SetActive(true);
            }
            else if (elem.name == "3")
            {
                reto1.transform.Find("pantalla5").Find("2").Find("bancas").Find("0").gameObject.SetActive(false);
                reto1.transform.Find("pantalla5").Find("2").Find("correcto").gameObject.SetActive(true);
                reto1.transform.Find("pantalla5").Find("2").Find("correcto").Find("retro").Find("3").gameObject.SetActive(true);
            }
        }
    }
}
