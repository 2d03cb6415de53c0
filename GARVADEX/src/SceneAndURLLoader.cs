/*
 * Offers scene loading and URL opening. SceneLoad first switches off the PauseMenu found among
 * this object's children, then loads the named scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneAndURLLoader : MonoBehaviour
{
   
    PauseMenu m_PauseMenu;
    void Awake ()
    {
        m_PauseMenu = GetComponentInChildren<PauseMenu>();
    }
    
    public void SceneLoad(string sceneName)
    {
        m_PauseMenu.MenuOff();
        SceneManager.LoadScene(sceneName);
    }

    public void LoadURL(string url)
    {
        Application.OpenURL(url);
    }
}
