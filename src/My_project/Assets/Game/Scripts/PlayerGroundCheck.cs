using UnityEngine;

public class PlayerGroundCheck : MonoBehaviour
{
    public PlayerMovement playerMovement;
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
            playerMovement.CanJump = true;
        }
    }

    private void OnCollisionExit2D(Collision2D collision)
    {
        playerMovement.CanJump = false;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.name != "Laddermap")
        {
            playerMovement.CanJump = true;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        playerMovement.CanJump = false;
    }
}
