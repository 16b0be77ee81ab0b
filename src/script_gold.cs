using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the current gold, read again every frame.
/// </summary>
public class script_gold : MonoBehaviour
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
        texte.text = "Gold = " + Gm.gold;
    }
}
