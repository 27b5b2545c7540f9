/*
 * Runs an action if set; a null action does nothing.
 */
using System;

public static class ActionExtensions
{
    public static void SafeInvokeCallback(this Action action)
    {
        if (action != null)
            action();
        else return;
    }
}
