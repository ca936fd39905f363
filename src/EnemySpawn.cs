/*
 * Treats every object carrying EnemyCheck at load as a hidden template. Each RespawnAll destroys
 * all active enemies and tracked clones, then spawns a fresh active copy of each template.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemySpawn : MonoBehaviour {
 
    private static EnemyCheck[] enemies;
    private static List<EnemyCheck> enemyClones;
 
    void Awake()
    {
        enemies = FindObjectsOfType<EnemyCheck>();
        enemyClones = new List<EnemyCheck>();
 
        foreach(EnemyCheck enemy in enemies)
        {
            enemy.gameObject.SetActive(false);
        }
 
        RespawnAll();
    }
 
    /// <summary>
    /// Static, so it relies on Awake having filled both fields first.
    /// </summary>
    public static void RespawnAll()
    {
        // Kill living clones
        foreach(EnemyCheck enemy in FindObjectsOfType<EnemyCheck>())
        {
            Destroy(enemy.gameObject);
        }
        // Kill dead clones
        foreach(EnemyCheck enemy in enemyClones)
        {
            // Clones that were already destroyed compare equal to null.
            if(enemy != null)
            {
                Destroy(enemy.gameObject);
            }
        }
        enemyClones.Clear();
 
        // Spawn new clones
        foreach(EnemyCheck enemy in enemies)
        {
            EnemyCheck clone = Instantiate(enemy, enemy.transform.position, enemy.transform.rotation);
            clone.gameObject.SetActive(true);
            enemyClones.Add(clone);
        }
    }
}
