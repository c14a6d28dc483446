/*
 * Wraps a parameterless Action as a Boo ICallable that ignores its arguments and returns null.
 */
using System;

public class ActionCallable : Boo.Lang.ICallable
{
    private Action _action;

    public ActionCallable(Action action)
    {
        _action = action;
    }

    public object Call(object[] args)
    {
        _action();
        return null;
    }
}
