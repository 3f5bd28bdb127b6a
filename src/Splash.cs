/*
 * Loads the main menu after two seconds, then pushes the TopBar screen.
 */
using UnityEngine;

public class Splash : MonoBehaviour
{
    private void Start()
    {
        Singleton<SceneLoader>.Instance.LoadScene("Scenes/MainMenu", 2f, OnCompleted);
    }

    private void OnCompleted()
    {
        Singleton<PopupManager>.Instance.PushScreen("TopBar");
    }
}
