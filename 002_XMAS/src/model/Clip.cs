/*
 * Plain data model of a clip for persistence. It has properties for its key, name, creator, range,
 * comment, resource and directory, plus an isInDb flag that persist uses to choose between
 * PersistentManager.manager.update and insert. ImageClip adds a data string and marks itself
 * through the internal type field.
 */
using System;
using System.Collections;

using XMAS;
using DataProvider;

namespace XMAS.model
{
	/// <summary>
	/// an excerpt defined in a resource
	/// </summary>
	public class Clip : IPersistent, ICloneable
	{
		private int id;	// primary key
		private string name;
		private User user;	// clip's creator
		private string start;	// e.g. time stamp of video
		private string end;
		private string comment;
		private Resource resource;
		private Directory directory;	// directory where clip lives

		public Clip()
		{
		}

		public int Id
		{
			get { return id; }
			set { id = value; }
		}

		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		public User User
		{
			get { return user; }
			set { user = value; }
		}

		public string Start
		{
			get { return start; }
			set { start = value; }
		}

		public string End
		{
			get { return end; }
			set { end = value; }
		}

		public Resource Resource
		{
			get { return resource; }
			set { resource = value; }
		}

		public string Comment
		{
			get { return comment; }
			set { comment = value; }
		}

		public Directory Directory
		{
			get { return directory; }
			set { directory = value; }
		}


		// IPersistent
		public void persist()
		{
			// persist does not set isInDb itself, so a clip keeps being inserted until something
			// sets the flag.
			if (isInDb) PersistentManager.manager.update(this, null);
			else PersistentManager.manager.insert(this, null);
		}

		public bool isInDb
		{
			get { return bInDb; }
			set { bInDb = value; }
		}

		// ICloneable
		public object Clone()
		{
			// A shallow copy: the clone shares the same User, Resource and Directory objects, and
			// its isInDb and type are copied too.
			return MemberwiseClone();
		}

		// in memory cache of clips
		private static Hashtable cache = new Hashtable();
		/// <summary>
		/// One table shared by every Clip and subclass, exposed by reference; nothing here adds to
		/// it or locks it.
		/// </summary>
		public static Hashtable Cache
		{	get { return cache; }
		}

		private bool bInDb = false;

		internal enum Type
		{
			Clip, Image
		}

		/// <summary>
		/// Defaults to Clip; ImageClip's constructor changes it to Image.
		/// </summary>
		internal Type type = Type.Clip;
	}

	/// <summary>
	/// a clip that represents an image
	/// </summary>
	public class ImageClip : Clip
	{
		private string data;

		public ImageClip()
		{
			type = Clip.Type.Image;
		}

		public string Data
		{
			get { return data; }
			set { data = value; }
		}


	}
}
