using System;
using System.Collections.Generic;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// The friends asked for a life and sent one, and when the player last did either.
    /// </summary>
    public class PlayerSocialData
    {
        public List<string> askedLifeFriendList = new List<string>();
        public List<string> sentLifeFriendList = new List<string>();
        public DateTime lastAskLifeTime;
        public DateTime lastSendLifeTime;
    }
}
