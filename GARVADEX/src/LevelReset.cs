/*
 * Reloads the scene at index 0 of the loaded scenes whenever the EventSystem reports a click on
 * this object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class LevelReset : MonoBehaviour, IPointerClickHandler
{
	public void OnPointerClick (PointerEventData data)
	{
        SceneManager.LoadScene(SceneManager.GetSceneAt(0).name);
    }
}
