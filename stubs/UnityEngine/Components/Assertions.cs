// Stand-in for UnityEngine.Assertions (Assert and AssertionException); the game only imports the namespace.
using System;

namespace UnityEngine.Assertions
{
    /// <summary>Thrown by a failed assertion.</summary>
    public class AssertionException : Exception
    {
        public AssertionException(string message, string userMessage) : base(userMessage == null ? message : message + "\n" + userMessage)
        {
        }
    }

    /// <summary>Runtime checks that throw AssertionException on failure.</summary>
    public static class Assert
    {
        public static void IsTrue(bool condition, string message = null)
        {
            if (!condition)
                throw new AssertionException("Assertion failure. Value was False", message);
        }
    }
}
