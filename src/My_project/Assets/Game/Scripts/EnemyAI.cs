/*
 * Reuses PlayerMovement's fields but replaces input with chasing. Once Player is assigned, as
 * EnemyFOV does, each physics step eases horizontal velocity toward MoveSpeed in the player's
 * direction and turns the enemy to face that way. It also pushes upward when the player is over
 * 0.75 units higher and CanJump is set.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
[RequireComponent(typeof(Animator))]
public class EnemyAI : PlayerMovement
{
    public GameObject Player;

    public override void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        animator = GetComponent<Animator>();
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    public override void FixedUpdate()
    {
        if (Player != null)
        {
            Vector3 PlayerPos = Player.transform.position;

            Vector3 velocity = rb.velocity;
            // get the X move direction
            int x = BoolInt(PlayerPos.x > transform.position.x) - BoolInt(PlayerPos.x < transform.position.x);

            velocity.x = Mathf.Lerp(velocity.x, x * MoveSpeed, 0.1f);

            // IsMoving follows the eased velocity, not x, so it stays true until velocity.x
            // reaches exactly zero.
            if (velocity.x == 0)
            {
                IsMoving = false;
            }
            else
            {
                IsMoving = true;
            }

            rb.velocity = velocity;

            if (IsMoving == true)
            {
                if (BoolInt(PlayerPos.x > transform.position.x) - BoolInt(PlayerPos.x < transform.position.x) > 0)
                {
                    ydir = 0;
                }

                if (BoolInt(PlayerPos.x > transform.position.x) - BoolInt(PlayerPos.x < transform.position.x) < 0)
                {
                    ydir = 180;
                }
                
            }
            animator.SetBool("Moving", IsMoving);

            // An impulse is added rather than velocity.y being set, and it is added again on every
            // step while the player stays higher and CanJump stays true.
            if (BoolInt(PlayerPos.y > transform.position.y + 0.75f) > 0 && CanJump == true )
            {
                rb.AddForce(Vector2.up * JumpPower , ForceMode2D.Impulse);
            }
        }
        // This runs even without a target, so the enemy keeps easing toward the last ydir,
        // rotating about the y axis to 0 or 180.
        transform.eulerAngles = Vector3.Lerp(transform.eulerAngles, Vector3.up * ydir, 0.1f);
    }

    int BoolInt(bool Boolean)
    {
        if (Boolean == true)
        {
            return 1;
        }
        else
        {
            return 0;
        }
    }
}
