using UnityEngine;
using UnityEngine.SceneManagement;

public class Splash : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        if (PlayerPrefs.HasKey("IdUsuario"))
        {
            SceneManager.LoadScene("Home");
        }
        else
        {
            // A user with no remembered id starts clean, so every saved preference is wiped before
            // sign-in.
            PlayerPrefs.DeleteAll();
            SceneManager.LoadScene("Login");
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
