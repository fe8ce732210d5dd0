/*
 * Counts colliders and triggers touching this object, skipping the one named "Laddermap", and
 * keeps playerMovement.CanJump true while that count is above zero.
 */
using UnityEngine;

public class PlayerGroundCheck : MonoBehaviour
{
    public PlayerMovement playerMovement;
    /// <summary>
    /// Colliders plus triggers currently overlapping, not counting Laddermap.
    /// </summary>
    int contacts;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.collider.name != "Laddermap")
        {
            contacts++;
            playerMovement.CanJump = true;
        }
    }

    private void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.collider.name != "Laddermap")
        {
            contacts--;
        }
        // This is recomputed on every exit, including Laddermap exits that leave the count
        // unchanged. With two ground contacts and one leaving, for example, the count drops to 1
        // and CanJump stays true.
        playerMovement.CanJump = contacts > 0;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.name != "Laddermap")
        {
            contacts++;
            playerMovement.CanJump = true;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.name != "Laddermap")
        {
            contacts--;
        }
        playerMovement.CanJump = contacts > 0;
    }
}
