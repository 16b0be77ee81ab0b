using UnityEngine;

/// <summary>
/// Trigger at the end of the path: an enemy entering it costs lives and is removed.
/// </summary>
public class EndLine : MonoBehaviour
{
    [SerializeField]
    private Game_Manager m_Manager;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnTriggerStay(Collider other)
    {
    }

    void OnTriggerEnter(Collider other)
    {
        var enemy = other.GetComponent<Enemy>();
        if (enemy != null)
        {
            // The damage is subtracted before Die, which destroys the enemy; with 10 lives and
            // m_Damage 3, Vie becomes 7.
            m_Manager.SetLife(m_Manager.Vie - enemy.m_Damage);
            enemy.Die();
        }
    }
}
