/*
 * Runs one Boo.Lang ICallable after a delay in whole seconds. setFunc replaces any pending call
 * and stopFunc cancels it. The coroutine handle is cleared just before the call runs.
 */
using UnityEngine;
using System.Collections;
using Boo.Lang;

[System.Serializable]
public class TimerFunc : MonoBehaviour
{
	private ICallable _func;
	private Coroutine _coroutine;

	public virtual void setFunc(ICallable func, int time)
	{
		_func = func;
		stopFunc();
		_coroutine = StartCoroutine(onFunc(time));
	}

	public virtual void stopFunc()
	{
		if(_coroutine != null)
		{
			StopCoroutine(_coroutine);
			_coroutine = null;
		}
	}

	private IEnumerator onFunc(int time)
	{
		yield return new WaitForSeconds(time);
		
		if(_func != null)
		{
			_coroutine = null;
			_func.Call(new object[0]);
		}
	}
}
