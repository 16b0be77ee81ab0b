/*
 * Moves a spawned enemy along the points of one randomly chosen path with a NavMeshAgent, heading
 * for the next point once within 3 units of the current one. It plays a sound and destroys itself
 * when health drops to zero or Die is called from outside. PossiblePaths must be assigned before
 * Start runs, as Wave does.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class Enemy : MonoBehaviour
{
    //Destroy, sons ext...
    [SerializeField]
    private AudioClip m_DamageSound;
    [SerializeField]
    private AudioClip m_DeathSound;
    [SerializeField]
    private float m_Health;
    [SerializeField]
    private float m_Speed;
    //autres stats
    [SerializeField]
    public int m_Damage;

    private NavMeshAgent m_NavMesh;
    //Path de l'AI/Anim
    private List<BezierCurve> m_PossiblePaths;
    private List<Vector3> m_Path;
    //String path entre les tower
    private int m_DestinationIndex;
    // Start is called before the first frame update
    void Start()
    {
        // The integer overload of Random.Range excludes its maximum, so with 3 paths the index is
        // 0, 1 or 2.
        m_Path = m_PossiblePaths[Random.Range(0, m_PossiblePaths.Count)].Points;
        m_NavMesh = GetComponent<NavMeshAgent>();
        m_DestinationIndex = 0;
        if (m_NavMesh != null)
        {
            m_NavMesh.SetDestination(m_Path[m_DestinationIndex]);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (m_Health <= 0)
        {
            Die();
        }
        if (m_NavMesh != null)
        {
            MoveEnemy();
        }
    }

    public List<BezierCurve> PossiblePaths { get { return m_PossiblePaths; } set { m_PossiblePaths = value; } }

    public void GetDamaged(float _Damage)
    {
        AudioSource.PlayClipAtPoint(m_DamageSound, transform.position);
        m_Health -= _Damage;
    }

    private void MoveEnemy()
    {
        m_NavMesh.speed = m_Speed;
        Vector3 tmpDest = m_Path[m_DestinationIndex];
        // The waypoint takes the enemy's own height, so only horizontal distance counts toward the
        // 3-unit threshold.
        tmpDest.y = transform.position.y;
        // The index stops at the last point, so the agent keeps its final destination there.
        if (m_Path.Count > 0 && m_DestinationIndex < m_Path.Count - 1 && Vector3.Distance(transform.position, tmpDest) < 3.0f)
        {
            ++m_DestinationIndex;
            m_NavMesh.SetDestination(m_Path[m_DestinationIndex]);
        }
    }

    public void Die()
    {
        AudioSource.PlayClipAtPoint(m_DeathSound, transform.position);
        Destroy(gameObject);
    }

}
