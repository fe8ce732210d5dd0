/*
 * On Start, wires the required Button's click to load TargetScene, which defaults to "Main".
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

[RequireComponent(typeof(Button))]
public class GoToScene : MonoBehaviour
{
    public string TargetScene = "Main";
    public Button btn;
    void Start()
    {
        // Replaces any btn set in the inspector with this object's own Button.
        btn = GetComponent<Button>();
        btn.onClick.AddListener(GoToTargetScene);
    }

    void GoToTargetScene()
    {
        SceneManager.LoadScene(TargetScene);
    }

}
