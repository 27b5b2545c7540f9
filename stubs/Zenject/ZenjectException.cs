// Stand-in for Zenject (DI container): ZenjectException, and ModestTree.Assert.CreateException that makes one.
using System;

namespace Zenject
{
    public class ZenjectException : Exception
    {
        public ZenjectException(string message) : base(message) { }

        public ZenjectException(string message, Exception inner) : base(message, inner) { }
    }
}

namespace ModestTree
{
    public static class Assert
    {
        public static Zenject.ZenjectException CreateException(string message)
        {
            return new Zenject.ZenjectException(message);
        }
    }
}
