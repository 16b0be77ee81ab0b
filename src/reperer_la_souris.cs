/*
 * Holds only a Game_Manager reference, assignable in the Inspector.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class reperer_la_souris : MonoBehaviour
{
    public Game_Manager GG;
}
