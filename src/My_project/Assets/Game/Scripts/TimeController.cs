using UnityEngine;

public class TimeController : MonoBehaviour
{
    public float TimeScale = 1;
    // Update is called once per frame
    void Update()
    {
        // Written every frame, so Inspector edits take effect live.
        Time.timeScale = TimeScale;
    }
}
