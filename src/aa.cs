using UnityEngine;

/// <summary>
/// Its only method logs a fixed message.
/// </summary>
public class aa : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void aaa()
    {
        Debug.Log("aaaaaaaAA");
    }
}
