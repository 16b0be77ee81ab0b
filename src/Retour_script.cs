using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Button handler that returns to the main menu scene.
/// </summary>
public class Retour_script : MonoBehaviour
{
    public void Retour() // fonction pour retourner au menu principal
    {

        // The scene is loaded by name, so "Menu_main" must be in the build settings.
        Application.LoadLevel("Menu_main");
    }
}
