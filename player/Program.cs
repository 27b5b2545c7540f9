using System;

namespace GamePlayer
{
    /// <summary>
    /// The start: `dotnet run --project player [-- --data DIR]`, then one command a line on standard input.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            int at = Array.IndexOf(args, "--data");
            string dataDir = at >= 0 && at + 1 < args.Length ? args[at + 1] : null;
            Player.Boot(dataDir);
            string line;
            while (!UnityEngine.Engine.QuitRequested && (line = Console.ReadLine()) != null)
            {
                if (!Player.Execute(line)) break;
            }
            return 0;
        }
    }
}
