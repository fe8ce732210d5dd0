/*
 * Drives a Rigidbody2D from the Horizontal and Vertical axes and Space. Each physics step eases
 * horizontal speed 10% toward input times MoveSpeed, turns toward the last move direction, updates
 * the Moving flag and jumps while CanJump is set. EnemyAI overrides Start and FixedUpdate.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
[RequireComponent(typeof(Animator))]

public class PlayerMovement : MonoBehaviour
{
    public Rigidbody2D rb;

    public float MoveSpeed;

    public Animator animator;

    public bool IsMoving;

    public SpriteRenderer spriteRenderer;

    public float ydir;

    public bool CanJump;

    public float JumpPower = 10;

    public virtual void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        animator = GetComponent<Animator>();
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    public virtual void FixedUpdate()
    {
        Vector3 velocity = rb.velocity;

        // The cast truncates, so a raw value such as 0.5 counts as not moving while velocity still
        // eases toward 0.5 * MoveSpeed.
        int x = (int)Input.GetAxisRaw("Horizontal");

        //get the X move direction
        velocity.x = Mathf.Lerp(velocity.x, Input.GetAxisRaw("Horizontal") * MoveSpeed, 0.1f);

        if (x == 0)
        {
            IsMoving = false;
        }
        else
        {
            IsMoving = true;
        }

        if (IsMoving == true)
        {
            if (Input.GetAxisRaw("Horizontal") > 0)
            {
                ydir = 0;
            }

            if (Input.GetAxisRaw("Horizontal") < 0)
            {
                ydir = 180;
            }
        }
        transform.eulerAngles = Vector3.Lerp(transform.eulerAngles, Vector3.up * ydir, 0.1f);
        animator.SetBool("Moving", IsMoving);

        if (Input.GetAxisRaw("Vertical") > 0 || Input.GetKey(KeyCode.Space) == true)
        {
            if (CanJump == true)
            {
                // Vertical speed is set, not added, so holding jump while CanJump stays true sets
                // it back to JumpPower on every step.
                velocity.y = JumpPower;
            }
        }
        rb.velocity = velocity;
    }

}
