/*
 * Keeps one process-wide clip list loaded through FileUtility, reloading it on first use or when
 * fromDB is true, and otherwise returning the stored list whatever user is passed.
 */
using System.Collections;

namespace XMAS 
{
    public class ClipCache
    {
        private static ClipCache instance = new ClipCache();
        private ArrayList cache;

        private ClipCache()
        {
			cache = null;
        }

        public static ArrayList GetClips(User user, bool fromDB)
        {
            if (instance.cache == null || fromDB)
			{
				return instance.cache = FileUtility.GetClips(user);
			}
			else
			{
				return instance.cache;
			}
        }
    }
}
