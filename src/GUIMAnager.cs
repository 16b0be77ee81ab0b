using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Main menu: the buttons stay hidden until the first click, and each button plays its sound and
/// then acts one second later so the sound can be heard.
/// </summary>
public class GUIMAnager : MonoBehaviour
{

    public GameObject les_boutons;
    public AudioSource AudioS;
    public void Commencer_le_jeu()
    {
        AudioS.Play();
        // Invoke looks the method up by name, so renaming Debut breaks this call without a compile
        // error.
        Invoke("Debut", 1.0f);
    }
    public void Sortir()
    {
        AudioS.Play();
        Invoke("Exit", 1.0f);
    }

    public void Credit()
    {
        AudioS.Play();
        Invoke("Generic", 1.0f);
    }

    /// <summary>
    /// Awake runs before the first Update, so the buttons are hidden before any click can show
    /// them.
    /// </summary>
    void Awake() // met les boutons du start screen sur off 
    {

        les_boutons.SetActive(false);

    }
    void Update()// des que l on clique les boutons du start screen apparaissent
    {
        if (Input.GetButtonDown("Fire1"))
        {
            les_boutons.SetActive(true);
        }
    }

    public void Debut() // fonction pour charger une niveau
    {

        SceneManager.LoadScene("Level1", LoadSceneMode.Single);

    }

    public void Exit() // fonction pour fermer l'application
    {

        Application.Quit();

    }

    public void Generic() // fonction pour charger la scene de credit
    {
        SceneManager.LoadScene("Credit_Scene", LoadSceneMode.Single);
    }
}
