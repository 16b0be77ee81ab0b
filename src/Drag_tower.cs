/*
 * Makes a newly created tower follow the point where the mouse ray hits scene geometry. A left
 * click away from the UI places it, hands it to aiming and charges its price, while a right click
 * removes it. killNow is set by the button that created it.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Drag_tower : MonoBehaviour
{
    public Camera camera;

    public Button_tower killNow;

    // Start is called before the first frame update
    void Start()
    {
        camera = Camera.main;
    }

    // Update is called once per frame
    void Update()
    {


        Ray _ray = camera.ScreenPointToRay(Input.mousePosition);
        Debug.DrawRay(_ray.origin, _ray.direction * 1000, Color.red);
        RaycastHit _hit;
        if (Physics.Raycast(_ray, out _hit))
        {
            transform.position = _hit.point;
            if (_hit.collider != null)
            {
                if (Input.GetButtonDown("Fire1"))
                {
                    if (EventSystem.current.IsPointerOverGameObject())
                    {
                        Debug.Log("Je ne peut pas le lacher je suis sur une IU");
                        return;
                    }
                    // Clearing the button's reference first keeps Button_tower from destroying the
                    // placed tower later through TurnOff or LateUpdate.
                    killNow.TowerToPlace = null;

                    Turret tmpTurret = this.GetComponent<Turret>();
                    if (tmpTurret != null)
                    {
                        tmpTurret.m_RotationMode = true;
                    }

                    killNow.RemoveGoldFromGM(tmpTurret.m_Price);
                    // Removing only this component leaves the tower where it is but stops it
                    // following the mouse.
                    Destroy(this);
                }
                if (Input.GetButtonDown("Fire2"))
                {
                    Destroy(this.gameObject);
                }
            }
        }
    }
}
