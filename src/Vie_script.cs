using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the lives left, read again every frame.
/// </summary>
public class Vie_script : MonoBehaviour
{
    public Game_Manager Gm;
    Text texte;
    // Start is called before the first frame update
    void Start()
    {
        texte = GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        texte.text = "Vie = " + Gm.Vie;
    }
}
