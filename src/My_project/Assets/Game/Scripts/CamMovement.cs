using UnityEngine;

public class CamMovement : MonoBehaviour
{
    public Transform Player;
    public Vector3 offset;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 pos = transform.position;

        // Lerp factor 0.1 * deltaTime * 100 is 0.1 at 100 fps, so the follow step scales with
        // frame time.
        pos.x = Mathf.Lerp(pos.x, Player.position.x + offset.x, 0.1f * Time.deltaTime * 100);
        pos.y = Mathf.Lerp(pos.y, Player.position.y + offset.y, 0.1f * Time.deltaTime * 100);

        transform.position = pos;
    }
}
