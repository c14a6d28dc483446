/*
 * Plays the _texts lines one after another in the dialogue window when the HitEvent on this object
 * fires. Each call of eventAction animates line _count at speed 4. Its completion callback
 * advances _count and asks a TimerFunc to call eventAction again with a delay argument of 2, until
 * the last line is done. The first line also opens the window and sets white text, and an empty
 * array does nothing.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class HitSerifEvent : MonoBehaviour
{
    public string[] _texts;

    private int _count;

    private HitEvent _hitEvent;

    public HitSerifEvent()
    {
    }

    public virtual void Start()
    {
        ((HitEvent)GetComponent(typeof(HitEvent))).setFunc(new ActionCallable(eventAction));
    }

    public virtual void eventAction()
    {
        if (Extensions.get_length(_texts) > 0)
        {
            HitEvent hitEvent = (HitEvent)GetComponent(typeof(HitEvent));
            // Each call creates a new TimerFunc object, which the completion callback below uses
            // to schedule the next line.
            TimerFunc timerFunc = hitEvent.getTimerFunc();
            CameraControl mainCamera = hitEvent.getMainCamera();
            SerifWindow serifWindow = hitEvent.getCanvasControl().getSerifWindow();
            if (_count == 0)
            {
                serifWindow.setVisible(true);
                serifWindow.setTextColor(1, 1, 1);
            }
            serifWindow.setTextAnimation(_texts[_count], 4, new ActionCallable(delegate
            {
                // After the last line the count goes back to 0, so the next call replays them.
                _count++;
                if (_count < Extensions.get_length(_texts))
                {
                    timerFunc.setFunc(new ActionCallable(eventAction), 2);
                }
                else
                {
                    _count = 0;
                }
            }));
        }
    }
}
