using UnityEngine;

/// <summary>
/// Rotates about Z so local +X faces the cursor; cursor straight above gives 90 degrees.
/// </summary>
public class RotateTowardsMouse : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        // Get the position of the mouse
        Vector3 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        // Calculate the angle to rotate the object towards the mouse
        float angle = Mathf.Atan2(mousePosition.y - transform.position.y, mousePosition.x - transform.position.x) * Mathf.Rad2Deg;

        // Rotate the object towards the mouse
        transform.rotation = Quaternion.Euler(0, 0, angle);
    }
}
