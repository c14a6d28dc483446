/*
 * Turns an object into a one-shot trigger for scripted events. Start redraws its mesh as a red
 * line strip so the area is visible. When a Player enters, the object deactivates itself, so it
 * fires only once, and then calls the callback that companion scripts register through setFunc in
 * their own Start. The getters give those callbacks access to the canvas, the main camera and a
 * timer.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class HitEvent : MonoBehaviour
{
    private Boo.Lang.ICallable _func;

    public HitEvent()
    {
    }

    public virtual void Start()
    {
        MeshFilter meshFilter = GetComponent<MeshFilter>();
        meshFilter.mesh.SetIndices(meshFilter.mesh.GetIndices(0), MeshTopology.LineStrip, 0);
        MeshRenderer meshRenderer = GetComponent<MeshRenderer>();
        meshRenderer.material.color = new Color(1f, 0f, 0f);
    }

    public virtual void OnTriggerEnter(Collider collider)
    {
        if (collider.gameObject.tag == "Player")
        {
            // Deactivation comes before the callback; the current method still runs to its end.
            transform.gameObject.SetActive(false);
            if (!RuntimeServices.EqualityOperator(_func, null))
            {
                _func.Call(new object[0]);
            }
        }
    }

    public virtual CanvasControl getCanvasControl()
    {
        return (CanvasControl)GameObject.Find("Canvas").gameObject.GetComponent(typeof(CanvasControl));
    }

    public virtual CameraControl getMainCamera()
    {
        return (CameraControl)GameObject.FindGameObjectWithTag("MainCamera").GetComponent(typeof(CameraControl));
    }

    /// <summary>
    /// Each call creates a new GameObject carrying a fresh TimerFunc.
    /// </summary>
    public virtual TimerFunc getTimerFunc()
    {
        return (TimerFunc)new GameObject("object").AddComponent(typeof(TimerFunc));
    }

    public virtual void setFunc(Boo.Lang.ICallable func)
    {
        _func = func;
    }
}
