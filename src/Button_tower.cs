using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


/// <summary>
/// Toggle button that creates a tower to drag once the player has enough gold.
/// </summary>
public class Button_tower : MonoBehaviour
{
    public GameObject TowerPrefab;
    public GameObject TowerToPlace;

    public int cout;

    public int ID;
    [SerializeField]
    public Game_Manager Game_Manager;

    public Toggle Toto;

    // Start is called before the first frame update
    void Start()
    {
        Toto = GetComponent<Toggle>();
        // The price comes from the prefab's Turret, so the Turret and the button cannot disagree
        // on the cost.
        cout = TowerPrefab.GetComponent<Turret>().m_Price;
    }

    void LateUpdate()
    {
        // While the toggle is on, any tower still being dragged is destroyed every frame, which
        // cancels the placement.
        if (Toto != null && Toto.isOn == true)
        {
            Destroy(TowerToPlace);
        }
    }

    public void OnClick()
    {
        if (Toto.isOn == true)
        {
            return;
        }
        Game_Manager.Toggletamere = Toto;
        Create_Tower();
    }

    public void TurnOff()
    {
        Toto.isOn = false;
        Destroy(TowerToPlace);
    }

    //instancie la tour
    public void Create_Tower()
    {
        // With a price of 100, 100 gold is enough and 99 is not.
        if (cout <= Game_Manager.gold)
        {
            Vector3 mouse_pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

            TowerToPlace = Instantiate(TowerPrefab, mouse_pos, Quaternion.identity);
            TowerToPlace.GetComponent<Drag_tower>().killNow = this;
        }
    }


    //enleve la valeur a l'argent du joueur
    public void RemoveGoldFromGM(int _HowMuch)
    {
        Game_Manager.gold -= _HowMuch;
    }
}
