/*
 * Hooks eventAction into the HitEvent on the same object, so touching that trigger runs a short
 * scripted scene. The camera stops following the player, the dialogue window opens, and one line
 * of text is animated at speed 5 with an empty completion callback.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class Event_001 : MonoBehaviour
{
    public Event_001()
    {
    }

    public virtual void Start()
    {
        ((HitEvent)GetComponent(typeof(HitEvent))).setFunc(new ActionCallable(eventAction));
    }

    public virtual void eventAction()
    {
        HitEvent hitEvent = (HitEvent)GetComponent(typeof(HitEvent));
        TimerFunc timerFunc = hitEvent.getTimerFunc();
        CameraControl mainCamera = hitEvent.getMainCamera();
        SerifWindow serifWindow = hitEvent.getCanvasControl().getSerifWindow();
        mainCamera.setMoveFlag(false);
        serifWindow.setVisible(true);
        serifWindow.setTextColor(1, 0, (int)0.5f);
        serifWindow.setTextAnimation("あなた　いったいだれ？", 5, new ActionCallable(delegate
        {
        }));
    }
}
