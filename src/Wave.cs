/*
 * Spawns its enemy list one at a time at the first point of the first path and hands each spawned
 * enemy the wave's paths. EnemyManager drives SpawnEnemies every frame. The wave is done once all
 * enemies have spawned and every spawned object has been destroyed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Wave : MonoBehaviour
{
    public bool m_IsDone;

    [SerializeField]
    private List<Enemy> m_ToSpawn;
    private int m_EnemySpawnIterator;
    [SerializeField]
    private float m_SpawnTime;
    private float m_Timer;

    [SerializeField]
    private List<BezierCurve> m_PossiblePaths;

    private List<GameObject> m_Spawned;
    public List<Enemy> ToSpawn { get { return m_ToSpawn; } }
    public List<GameObject> Spawned { get { return m_Spawned; } }

    // Start is called before the first frame update
    private void Awake()
    {
        m_IsDone = false;
        if (m_PossiblePaths.Count == 0)
        {
            Debug.LogError("MAX, met au moins un possible path STP");
        }
        // Setting the paths on the prefabs lets SpawnEnemies read a spawn point from them before
        // any instance exists.
        foreach (var tmp in m_ToSpawn)
        {
            tmp.PossiblePaths = m_PossiblePaths;
        }
    }

    private void Start()
    {
        m_EnemySpawnIterator = 0;
        m_Spawned = new List<GameObject>();
    }

    // Update is called once per frame
    private void Update()
    {
    }

    public void SpawnEnemies()
    {
        if (!m_IsDone)
        {
            // Destroyed objects compare equal to null in Unity, so killed enemies drop out here,
            // and m_IsDone waits for this list to empty.
            m_Spawned.RemoveAll(item => item == null);
            // With m_SpawnTime of 2, an enemy appears once more than 2 seconds have built up, then
            // the timer restarts from zero.
            if (m_SpawnTime < m_Timer && m_EnemySpawnIterator < m_ToSpawn.Count)
            {
                m_Timer = 0;
                GameObject tmpEnemy = Instantiate(m_ToSpawn[m_EnemySpawnIterator].gameObject, m_ToSpawn[m_EnemySpawnIterator].PossiblePaths[0].Points[0], Quaternion.identity);
                m_Spawned.Add(tmpEnemy);
                //Clone() pas trouver dans doc donc maraud method :3
                tmpEnemy.GetComponent<Enemy>().PossiblePaths = m_PossiblePaths;
                ++m_EnemySpawnIterator;
            }
            else if (m_EnemySpawnIterator >= m_ToSpawn.Count && m_Spawned.Count == 0)
            {
                m_IsDone = true;
            }
            m_Timer += Time.deltaTime;
        }
    }
}
