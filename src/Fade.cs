/*
 * Animates the alpha of a UI Image covering the screen and reports when the animation finishes.
 * fadeIn starts fully opaque, and Update lowers alpha by _fadeNum each frame until the image is
 * clear. fadeOut starts clear and raises alpha until it is opaque. A callback set with
 * setCompleteFunc runs once at the end of the next fade to finish. Start must run before either
 * fade method is called, since both use the cached Image.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class Fade : MonoBehaviour
{
    /// <summary>
    /// Alpha change per frame; 0.02 makes a fade last about 50 frames.
    /// </summary>
    public float _fadeNum;

    private UnityEngine.UI.Image _image;

    /// <summary>
    /// True while fading toward transparent after fadeIn, false while fading toward opaque after
    /// fadeOut.
    /// </summary>
    private bool _inFlag;

    private Boo.Lang.ICallable _completeFunc;

    public Fade()
    {
        _fadeNum = 0.02f;
    }

    /// <summary>
    /// Begins hidden and transparent, so nothing covers the screen until a fade starts.
    /// </summary>
    public virtual void Start()
    {
        _image = GetComponent<UnityEngine.UI.Image>();
        Color color = _image.color;
        color.a = 0f;
        _image.color = color;
        _image.enabled = false;
        _inFlag = false;
    }

    public virtual void Update()
    {
        // The image stays enabled after a fade ends, so a finished fadeOut leaves the screen
        // covered.
        if (_image.enabled)
        {
            if (_inFlag)
            {
                if (!(_image.color.a <= 0f))
                {
                    Color color = _image.color;
                    color.a = color.a - _fadeNum;
                    _image.color = color;
                    // Alpha is clamped to 0 once reached, and the callback fires once before it is
                    // cleared.
                    if (!(_image.color.a > 0f))
                    {
                        Color color2 = _image.color;
                        color2.a = 0;
                        _image.color = color2;
                        if (!RuntimeServices.EqualityOperator(_completeFunc, null))
                        {
                            _completeFunc.Call(new object[0]);
                            _completeFunc = null;
                        }
                    }
                }
            }
            else if (!(_image.color.a >= 1f))
            {
                Color color3 = _image.color;
                color3.a = color3.a + _fadeNum;
                _image.color = color3;
                // Alpha is clamped to 1 once reached, and the callback fires once before it is
                // cleared.
                if (!(_image.color.a < 1f))
                {
                    Color color4 = _image.color;
                    color4.a = 1;
                    _image.color = color4;
                    if (!RuntimeServices.EqualityOperator(_completeFunc, null))
                    {
                        _completeFunc.Call(new object[0]);
                        _completeFunc = null;
                    }
                }
            }
        }
    }

    /// <summary>
    /// The scene comes into view: the image jumps to opaque and is cleared over the following
    /// frames.
    /// </summary>
    public virtual void fadeIn()
    {
        Color color = _image.color;
        color.a = 1;
        _image.color = color;
        _image.enabled = true;
        _inFlag = true;
    }

    public virtual void fadeOut()
    {
        Color color = _image.color;
        color.a = 0;
        _image.color = color;
        _image.enabled = true;
        _inFlag = false;
    }

    /// <summary>
    /// Replaces any pending callback; it is held until Update next reaches the end of a fade.
    /// </summary>
    public virtual void setCompleteFunc(Boo.Lang.ICallable func)
    {
        _completeFunc = func;
    }
}
