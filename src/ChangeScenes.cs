/*
 * Button handler that replaces the current scene with "InGame".
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ChangeScenes : MonoBehaviour
{
    public void OnClickButton()
    {
        SceneManager.LoadScene("InGame");
    }
}
