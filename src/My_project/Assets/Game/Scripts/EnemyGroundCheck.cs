using UnityEngine;

public class EnemyGroundCheck : MonoBehaviour
{
    // Start is called before the first frame update
    public EnemyAI AI;
    int contacts;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        contacts++;
        AI.CanJump = true;
    }

    private void OnCollisionExit2D(Collision2D collision)
    {
        // Counts contacts so leaving one surface keeps CanJump while another still touches.
        AI.CanJump = --contacts > 0;
    }
}
