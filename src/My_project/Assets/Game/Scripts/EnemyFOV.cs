/*
 * Hands the object named "Player" to Enemy as its chase target when it enters this trigger.
 */
using UnityEngine;

public class EnemyFOV : MonoBehaviour
{
    public EnemyAI Enemy;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.name == "Player")
        {

            Enemy.Player = collision.gameObject;
        }
    }
}
