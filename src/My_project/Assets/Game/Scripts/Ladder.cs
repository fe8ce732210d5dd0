/*
 * Sets CanJump on a touching mover and clears it when the mover leaves.
 */
using UnityEngine;

public class Ladder : MonoBehaviour
{
    private void OnCollisionEnter2D(Collision2D collision)
    {
        // GetComponent<PlayerMovement> also returns an EnemyAI, since EnemyAI derives from
        // PlayerMovement, so enemies are handled here too.
        if (collision.collider.GetComponent<PlayerMovement>())
        {
            collision.collider.GetComponent<PlayerMovement>().CanJump = true;
        }
        else if (collision.collider.GetComponent<EnemyAI>())
        {
            collision.collider.GetComponent<EnemyAI>().CanJump = true;
        }
    }

    private void OnCollisionExit2D(Collision2D collision)
    {
        // Clearing is outright and ignores any ground contacts the ground-check scripts have
        // counted.
        if (collision.collider.GetComponent<PlayerMovement>())
        {
            collision.collider.GetComponent<PlayerMovement>().CanJump = false;
        }
        else if (collision.collider.GetComponent<EnemyAI>())
        {
            collision.collider.GetComponent<EnemyAI>().CanJump = false;
        }
    }
}
