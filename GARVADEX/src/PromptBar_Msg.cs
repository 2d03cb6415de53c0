/*
 * Holds what the prompt bar shows: the text, how long it stays (default 3 seconds, with values
 * under 100 hiding automatically), and optional callbacks for after it grows and after it shrinks.
 * The two-argument Change clears both callbacks.
 */
using System;
using UnityEngine;

public class PromptBar_Msg
{
    public string Content;
    public float Timer;

    public Action StartAction;
    public Action EndAction;

    public PromptBar_Msg()
    {

    }

    public PromptBar_Msg(string text,float timer= 3f)
    {
        Change(text,timer);
    }

    public PromptBar_Msg(string text, float timer,Action startAction=null,Action endAction=null)
    {
        Change(text, timer,startAction,endAction);
    }

    public void Change(string text, float timer, Action startAction = null, Action endAction = null)
    {
        Content = text;
        Timer = timer;
        StartAction = startAction;
        EndAction = endAction;
    }

    public void Change(string text, float timer = 3f)
    {
        Change(text, timer, null, null);
    }

}
