/*
 * Level exit: Open marks it open and swaps in openSprite, and once it is open any collision loads
 * the scene named in NextLevel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Door : MonoBehaviour
{
    public bool isOpen;

    public string NextLevel;

    private SpriteRenderer spriteRenderer;

    public Sprite openSprite;
    // Start is called before the first frame update
    void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (isOpen == true)
        {
            SceneManager.LoadScene(NextLevel);
        }
    }

    public void Open()
    {
        isOpen = true;
        // spriteRenderer is only set in Start, so Open relies on Start having run first.
        spriteRenderer.sprite = openSprite;
    }
}
