// Stand-in for Unity Standard Assets' PauseMenu (global namespace): the menu's on/off switch.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The pause menu, shown by a Toggle on the same object.
/// </summary>
public class PauseMenu : MonoBehaviour
{
    /// <summary>
    /// Turns the pause menu off.
    /// </summary>
    public void MenuOff()
    {
        Toggle toggle = GetComponent<Toggle>();
        if (toggle != null)
        {
            toggle.isOn = false;
        }
    }
}
