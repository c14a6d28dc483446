/*
 * A dialog window that fades its background image in to alpha 0.8, types its text out one
 * character at a time, and fades out again when hidden. setTextAnimation arms the typing, and
 * Update advances the fade and the typing each frame. When typing ends, a TimerFunc hides the
 * window three seconds later and the optional callback runs. setVisible keeps the text aside while
 * the window is hidden and restores it when shown.
 */
using UnityEngine;
using UnityEngine.UI;
using Boo.Lang;

[System.Serializable]
public class SerifWindow : MonoBehaviour
{
	private bool _textAnimationFlag;
	private int _textAnimationTime;
	private int _textAnimationSetTime = 5;
	private int _textAnimationCount;
	private int _textAnimationLength;
	private ICallable _textAnimationCompleteFunc;
	private bool _visibleFlag = true;
	/// <summary>
	/// _setFlag is the requested state and chooses between fading in and out. _visibleFlag stays
	/// true during the fade-out and turns false only at alpha 0.
	/// </summary>
	private bool _setFlag = true;

	private Image _windowImage;
	private Text _text;
	private string _textStr;
	private TimerFunc _timerFunc;

	private class HideCallable : ICallable
	{
		private SerifWindow _window;

		public HideCallable(SerifWindow window)
		{
			_window = window;
		}

		public object Call(object[] args)
		{
			_window.setVisible( false );
			return null;
		}
	}

	public virtual void Start()
	{
		_windowImage = GetComponent<Image>();
		_text = transform.Find( "Text" ).gameObject.GetComponent<Text>();
		setText( string.Empty );
		setVisible( false );
		Color c = _windowImage.color;
		c.a = 0;
		_windowImage.color = c;
		// The timer runs on a separate new GameObject named object.
		_timerFunc = (TimerFunc)(new GameObject( "object" ).AddComponent( typeof(TimerFunc) ) );
	}
	
	public virtual void Update()
	{
		if( _visibleFlag == true )
		{
			if( _setFlag == true )
			{
				// Typing waits until the background reaches 0.8 alpha, which takes about 16 frames
				// from 0 at 0.05 per frame.
				if( _windowImage.color.a < 0.8f )
				{
					Color c = _windowImage.color;
					c.a = c.a + 0.05f;
					_windowImage.color = c;
					
					if( _windowImage.color.a > 0.8f )
					{
						Color c1 = _windowImage.color;
						c1.a = 0.8f;
						_windowImage.color = c1;
					}
				}
				else
				{
					if( _textAnimationFlag == true )
					{
						_textAnimationTime -= 1;
						
						if( _textAnimationTime < 0 )
						{
							_textAnimationCount++;
							
							if( _textAnimationCount <= _textAnimationLength )
							{
								// Shows the first count characters. On the last character, typing
								// stops and the hide timer starts.
								_text.text = _textStr.Substring( 0, _textAnimationCount );
								_textAnimationTime = _textAnimationSetTime;
								if( _textAnimationCount == _textAnimationLength )
								{
									_textAnimationFlag = false;
									_timerFunc.setFunc( new HideCallable( this ), 3 );
									
									if( _textAnimationCompleteFunc != null )
									{
										_textAnimationCompleteFunc.Call( new object[0] );
									}
								}
							}
						}
					}
				}
			}
			else
			{
				if( _windowImage.color.a > 0 )
				{
					Color c = _windowImage.color;
					c.a = c.a - 0.05f;
					_windowImage.color = c;
					
					if( _windowImage.color.a < 0 )
					{
						Color c1 = _windowImage.color;
						c1.a = 0;
						_windowImage.color = c1;
						_visibleFlag = false;
					}
				}
			}
		}
	}

	public virtual void setVisible(bool flag)
	{
		if(flag)
		{
			_text.text = _textStr;
			_visibleFlag = true;
		}
		else
		{
			// Hiding moves the shown text into _textStr, so that setVisible(true) can put it back.
			_textStr = _text.text;
			_text.text = string.Empty;
		}
		
		_setFlag = flag;
	}

	public virtual void setTextColor(int r, int g, int b)
	{
		Color c = _text.color;
		c.r = r;
		_text.color = c;
		
		Color c1 = _text.color;
		c1.g = g;
		_text.color = c1;
		
		Color c2 = _text.color;
		c2.b = b;
		_text.color = c2;
	}

	public virtual void setText(string str)
	{
		_text.text = str;
		_textStr = _text.text;
	}

	public virtual void setTextAnimation(string str, int time, ICallable func)
	{
		_text.text = string.Empty;
		_textStr = str;
		_textAnimationCount = 0;
		_textAnimationLength = str.Length;
		_textAnimationTime = 0;
		_textAnimationSetTime = time;
		_textAnimationCompleteFunc = func;
		_textAnimationFlag = true;
		
		_timerFunc.stopFunc();
	}
}
