/*
 * Warps to another scene when the HitEvent on this object fires. The player is stopped, the screen
 * fades to opaque, and the Fade completion callback loads _warpSceneName. An empty scene name
 * makes the trigger do nothing.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityEngine.SceneManagement;

[Serializable]
public class HitWarpEvent : MonoBehaviour
{
    public string _warpSceneName;

    public HitWarpEvent()
    {
        _warpSceneName = string.Empty;
    }

    public virtual void Start()
    {
        ((HitEvent)GetComponent(typeof(HitEvent))).setFunc(new ActionCallable(eventAction));
    }

    public virtual void eventAction()
    {
        if (_warpSceneName != string.Empty)
        {
            HitEvent hitEvent = (HitEvent)GetComponent(typeof(HitEvent));
            GameObject gameObject = GameObject.FindGameObjectWithTag("Player");
            Fade fade = hitEvent.getCanvasControl().getFade();
            ((Player)gameObject.GetComponent(typeof(Player))).setStop(true);
            // The load waits until the fade-out reaches full alpha, so the scene changes under a
            // covered screen.
            fade.setCompleteFunc(new ActionCallable(delegate
            {
                SceneManager.LoadScene(_warpSceneName);
            }));
            fade.fadeOut();
        }
    }
}
