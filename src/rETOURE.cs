/*
 * Loads the Menu_main scene on any Fire1 button press.
 */
using UnityEngine;

public class rETOURE : MonoBehaviour
{

    void Update()
    {
        if (Input.GetButtonDown("Fire1"))
        {

            Application.LoadLevel("Menu_main");
        }
    }
   
}
