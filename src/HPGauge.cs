/*
 * Shows a health bar by scaling the child named Gauge along x to num / max. setGauge applies a
 * value at once and turns anything below 1 into an empty bar. setGaugeAnimation instead sets a
 * target and lets Update step the shown value down by one unit per frame until it reaches that
 * target.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class HPGauge : MonoBehaviour
{
    private GameObject _gauge;

    private bool _animationFlag;

    private int _changeNum;

    private int _min;

    /// <summary>
    /// Value currently shown by the animation; 0 means it has not started, so the first animation
    /// begins from max.
    /// </summary>
    private int _num;

    private int _max;

    public HPGauge()
    {
    }

    public virtual void Update()
    {
        if (_animationFlag)
        {
            // Example: with max 100, a first call with num 80 starts at 100 and shrinks one point
            // per frame to 80. A target above the shown value is reached in one frame, because the
            // first step falls below _min and snaps to it.
            _num--;
            if (_num < _min)
            {
                _num = _min;
                _animationFlag = false;
            }
            Vector3 localScale = _gauge.transform.localScale;
            localScale.x = UnityBuiltins.parseFloat(_num) / UnityBuiltins.parseFloat(_max);
            _gauge.transform.localScale = localScale;
        }
    }

    public virtual void setGauge(int num, int max)
    {
        // The child is looked up on first use, so either setter works without any earlier setup.
        if (_gauge == null)
        {
            _gauge = transform.FindChild("Gauge").gameObject;
        }
        if (num < 1)
        {
            Vector3 localScale = _gauge.transform.localScale;
            localScale.x = 0;
            _gauge.transform.localScale = localScale;
        }
        else
        {
            Vector3 localScale2 = _gauge.transform.localScale;
            localScale2.x = UnityBuiltins.parseFloat(num) / UnityBuiltins.parseFloat(max);
            _gauge.transform.localScale = localScale2;
        }
    }

    public virtual void setGaugeAnimation(int num, int max)
    {
        if (_gauge == null)
        {
            _gauge = transform.FindChild("Gauge").gameObject;
        }
        _min = num;
        _max = max;
        if (_num == 0)
        {
            _num = max;
        }
        if (_num > 0)
        {
            _animationFlag = true;
        }
    }
}
