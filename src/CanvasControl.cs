/*
 * Finds the objects named Fade and SerifWindow in Start and hands out their components, so other
 * scripts reach them through the canvas; both getters return null until Start has run.
 */
using System;
using UnityEngine;

[Serializable]
public class CanvasControl : MonoBehaviour
{
    private Fade _fade;

    private SerifWindow _serifWindow;

    public CanvasControl()
    {
    }

    public virtual void Start()
    {
        _fade = (Fade)GameObject.Find("Fade").GetComponent(typeof(Fade));
        _serifWindow = (SerifWindow)GameObject.Find("SerifWindow").GetComponent(typeof(SerifWindow));
    }

    public virtual Fade getFade()
    {
        return _fade;
    }

    public virtual SerifWindow getSerifWindow()
    {
        return _serifWindow;
    }
}
