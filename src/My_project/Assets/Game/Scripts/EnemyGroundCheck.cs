using UnityEngine;

public class EnemyGroundCheck : MonoBehaviour
{
    // Start is called before the first frame update
    public EnemyAI AI;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        AI.CanJump = true;
    }

    private void OnCollisionExit2D(Collision2D collision)
    {
        AI.CanJump = false;
    }
}
