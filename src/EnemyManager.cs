/*
 * Runs waves in order. Each frame the current wave spawns enemies, and its spawned list is
 * published in the static m_CurrentMonsters that turrets read. When a wave reports done and more
 * than m_TimeBetweenWaves has passed since start, NextWave is scheduled after that delay.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EnemyManager : MonoBehaviour
{
    [SerializeField]
    private List<Wave> m_Waves;
    [SerializeField]
    private float m_TimeBetweenWaves;
    private float m_Timer;
    private int m_WaveIterator;
    /// <summary>
    /// Blocks spawning and repeated Invoke calls until NextWave runs.
    /// </summary>
    private bool m_IsWaiting;

    public static List<GameObject> m_CurrentMonsters = new List<GameObject>();

    // Start is called before the first frame update
    private void Start()
    {
        m_WaveIterator = 0;
    }

    // Update is called once per frame
    private void Update()
    {
        if (!m_IsWaiting && m_WaveIterator < m_Waves.Count)
        {
            m_CurrentMonsters = m_Waves[m_WaveIterator].Spawned;
            m_Waves[m_WaveIterator].SpawnEnemies();
            if (m_Waves[m_WaveIterator].m_IsDone && m_TimeBetweenWaves < m_Timer)
            {
                m_IsWaiting = true;
                Invoke("NextWave", m_TimeBetweenWaves);
            }
        }
        if (m_IsWaiting)
            m_CurrentMonsters.Clear();

        m_Timer += Time.deltaTime;
    }

    private void NextWave()
    {
        m_IsWaiting = false;
        ++m_WaveIterator;
    }
}
