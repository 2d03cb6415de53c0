/*
 * Tracks whether the pointer is over this UI element, exposes that as IsEnter, and calls the
 * overridable Enter and Exit hooks on pointer enter and exit.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.EventSystems;
using GARRODEX.EventMechanism;

public class MouseEnterUI : MonoEvent, IPointerEnterHandler, IPointerExitHandler
{
    private bool isEnter;
    public bool IsEnter
    {
        get
        {
            return isEnter;
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        isEnter = true;
        Enter();
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        isEnter = false;
        Exit();
    }

    /// <summary>
    /// Disabling also clears the flag and calls Exit, so a hidden element does not keep reporting
    /// IsEnter.
    /// </summary>
    private void OnDisable()
    {
        isEnter = false;
        Exit();
    }

    protected virtual void Enter()
    {

    }

    protected virtual void Exit()
    {

    }
}
