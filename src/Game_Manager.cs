using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
/// <summary>
/// Holds gold and lives, ends the game at zero lives, and turns the chosen tower toggle back on
/// after a click outside the UI.
/// </summary>
public class Game_Manager : MonoBehaviour
{
    [SerializeField]
    private AudioClip m_LifeLoss;

    public int gold = 300;
    public int Vie = 10;
    public int nb_de_vague = 5;
    public bool souris_dessus_de_l_UI = false;

    public Toggle Toggletamere;

    public bool selectionner = false;

    // Start is called before the first frame update
    void Start()
    {
        selectionner = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
        Debug.Log(Vie);

        // Button input is reset per rendered frame, so it is read here and not in FixedUpdate.
        if (Input.GetButtonDown("Fire1"))
        {
            if (Toggletamere != null && Toggletamere.isOn == false && EventSystem.current.IsPointerOverGameObject() == false)
            {
                Toggletamere.isOn = !Toggletamere.isOn;
            }
            
        }
    }

    void FixedUpdate()
    {
        // This check runs every physics step, so dropping to zero or fewer lives returns to the
        // menu on the next step.
        Check_Game_Over();
    }


    //Check la vie pour voir si tu as perdu.
    void Check_Game_Over()
    {
        if (Vie <= 0)
        {
            SceneManager.LoadScene("Menu_main", LoadSceneMode.Single);
        }
    }

    public void UnToggleCurent()
    {
        Toggletamere.GetComponent<Button_tower>().TurnOff();
    }

    public void SetLife(int _Value)
    {
        AudioSource.PlayClipAtPoint(m_LifeLoss, Camera.main.transform.position);
        // Any call plays the life-loss sound, whether the value goes down or not.
        Vie = _Value;
    }
}
