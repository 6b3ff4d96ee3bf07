// Stand-in for the Rateme rating-prompt package (RatemeLevelHandler): a plain stand-in that
// shows no rating prompt and reports the level complete at once.
using System;

namespace ZenmerexGames.Rateme
{
    public class RatemeLevelHandler
    {
        static readonly RatemeLevelHandler single = new RatemeLevelHandler();

        public static RatemeLevelHandler GetInstance()
        {
            return single;
        }

        public void CompleteLevel(string level, Action done)
        {
            if (done != null) done();
        }
    }
}
