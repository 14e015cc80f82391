using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Unlocks the cursor once at Start; nothing changes per frame.
/// </summary>
public class GameManager : MonoBehaviour
{
    void Start()
    {
        Cursor.lockState = CursorLockMode.None; //so players can click the UI for play again or quit
    }
    void Update()
    {
    }
}
