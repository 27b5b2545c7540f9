// Stand-in for the A* Pathfinding Project: Int2, a pair of ints (the game keys map cells with it).
using System;

namespace Pathfinding
{
    [Serializable]
    public struct Int2
    {
        public int x;
        public int y;

        public Int2(int x, int y)
        {
            this.x = x;
            this.y = y;
        }
    }
}
