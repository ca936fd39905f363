/*
 * Empty component that EnemySpawn uses to find the enemies it turns into templates.
 */
using UnityEngine;

public class EnemyCheck : MonoBehaviour
{

    void Start()
    {

    }
    void Update()
    {
    }
}
