using UnityEngine;

public class Key : MonoBehaviour
{
    public Door door;

    public bool IsCollected;

    public Vector3 InitPos;

    public float SineFrequency;
    public float SineStrength;

    // Start is called before the first frame update
    void Start()
    {
        InitPos = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        Vector2 pos = InitPos;
        // Collection is acted on next Update: door opens, then the key is destroyed.
        if (IsCollected == true)
        {
            door.Open();
            Destroy(this.gameObject);
        }

        // Bobs around the start point; amplitude SineStrength, SineFrequency in radians per
        // second.
        pos.y = InitPos.y + Mathf.Sin(Time.time * SineFrequency) * SineStrength;

        transform.position = pos;
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        IsCollected = true;
    }
}
