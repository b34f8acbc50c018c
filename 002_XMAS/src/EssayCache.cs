/*
 * Caches essay lists per user in a Hashtable keyed by the User object, so hits depend on User's
 * equality; fromDB forces a reload that overwrites that user's entry.
 */
using System;
using System.Collections;

namespace XMAS
{
	public class EssayCache
	{
		private static EssayCache instance = new EssayCache();
		private Hashtable cache;

		private EssayCache()
		{
			cache = new Hashtable();
		}

		public static ArrayList GetEssays(User user, bool fromDB)
		{
			if (instance.cache.Contains(user))
			{
				if (!fromDB) 
				{
					return instance.cache[user] as ArrayList;
				}
			}
			ArrayList list = FileUtility.GetEssays(user);
			instance.cache[user] = list;
			return list;
		}
	}
}
