using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The label says "Temps" but shows nb_de_vague.
/// </summary>
public class Temps_script : MonoBehaviour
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
        texte.text = "Temps = " + Gm.nb_de_vague;
    }
}
