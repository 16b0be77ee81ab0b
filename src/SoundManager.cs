using CalvaRen;
using UnityEngine;

/// <summary>
/// Registers the "IntroSwag" subject with EventManager at start.
/// </summary>
public class SoundManager : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        EventManager.AddSubject("IntroSwag");
    }

    // Update is called once per frame
    void Update()
    {

    }
}
