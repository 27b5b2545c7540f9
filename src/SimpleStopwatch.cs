/*
 * Measures elapsed wall-clock time per string id. Start records DateTime.Now, and Stop returns the
 * difference and removes the id so that it can be started again. Starting a running id or stopping
 * an unknown one throws.
 */
using System;
using System.Collections.Generic;

public static class SimpleStopwatch
{
    private static readonly Dictionary<string, DateTime> Dictionary = new Dictionary<string, DateTime>();

    public static void Start(string id)
    {
        if (Dictionary.ContainsKey(id))
        {
            throw new Exception("StopWatch with id '" + id + "' already exists");
        }
        Dictionary.Add(id, DateTime.Now);
    }

    public static TimeSpan Stop(string id)
    {
        if (!Dictionary.ContainsKey(id))
        {
            throw new Exception("StopWatch with id '" + id + "' not found");
        }
        var result = DateTime.Now.Subtract(Dictionary[id]);
        Dictionary.Remove(id);
        return result;
    }
}
