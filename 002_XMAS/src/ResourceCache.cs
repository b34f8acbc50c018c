using System;
using System.Collections;

namespace XMAS
{
	/// <summary>
	/// This will act as a cache of various resources
	/// to avoid the need of querying the database too
	/// often.
	/// </summary>
	public sealed class ResourceCache
	{
		/// <summary>
		/// There is one instance per process. Callers get the stored list itself, so changing a
		/// returned ArrayList changes the cached one.
		/// </summary>
		private static ResourceCache cache = new ResourceCache();

		private Hashtable table;

		private ResourceCache()
		{
			table = new Hashtable();
		}

		/// <summary>
		/// Get the resources of a type. They are loaded from the
		/// database if not yet cached or if fromDatabase is set,
		/// replacing any cached list.
		/// </summary>
		private ArrayList getResourcesByType(Resource.ResourceType type, bool fromDatabase)
		{
			// One list is kept per type. A reload replaces the stored list, and callers still
			// holding the old list keep its contents.
			if (table.Contains(type))
			{
				if (fromDatabase)
				{
					ArrayList list = FileUtility.GetResources(type);
					table[type] = list;
					return list;
				}
				else
					return table[type] as ArrayList;
			}
			else
			{
				ArrayList list = FileUtility.GetResources(type);
				table.Add(type,list);
				return list;
			}
		}
				
		public static ArrayList GetResources(Resource.ResourceType type, bool fromDatabase)
		{
				return cache.getResourcesByType(type, fromDatabase);
		}
	}
}
