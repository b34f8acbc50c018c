/*
 * Identifies a file by its FileType, numeric id and Speciality, and compares descriptors by value
 * over all three. A Loaded flag, settable only inside the assembly, is the one mutable state and
 * takes no part in equality.
 */
using System;

namespace XMAS.IO
{
	/// <summary>
	/// The descriptor holds the properties of the file, mainly to check to see
	/// if an Essay (document) is already open or not.
	/// </summary>
	public class FileDescriptor
	{
		public enum Speciality : int {System, None, Public, Group }

		private readonly FileType type;
		private readonly int id;
		private FileDescriptor.Speciality specialType;
		private bool bLoaded = false;

		public FileDescriptor(FileType fileType, int id, FileDescriptor.Speciality spec)
		{
			this.type = fileType;
			this.id = id;
			this.specialType = spec;
		}

		/// <summary>
		/// The two-argument form defaults the speciality to None.
		/// </summary>
		public FileDescriptor(FileType fileType, int id): this(fileType, id, FileDescriptor.Speciality.None)
		{
		}

		public FileDescriptor.Speciality FileSpeciality
		{
			get
			{
				return this.specialType;
			}
		}

		public FileType Type
		{
			get
			{
				return type;
			}
		}

		public int ID
		{
			get
			{
				return id;
			}
		}

		internal bool Loaded
		{
			get
			{
				return bLoaded;
			}
			set
			{
				bLoaded = value;
			}
		}

		public override bool Equals(object other)
		{
			if (other is FileDescriptor) 
			{
				FileDescriptor desc = (FileDescriptor)other;
				// Equal only when id, type and speciality all match; for example, the same id and
				// type with Public versus None compare unequal.
				return (desc.id == this.id) && (desc.type == this.type) && (desc.specialType == this.specialType);
			}
			else
			{
				return false;
			}
		}

		public override int GetHashCode()
		{
			// Speciality is left out of the hash, so equal descriptors still hash alike.
			// Descriptors that differ only by speciality share a hash but compare unequal.
			return id.GetHashCode() + type.GetHashCode();
		}

		public override string ToString()
		{
			// Speciality is not shown in the text form.
			return String.Format("[type = {0}, id ={1}]", Type.ToString(), id.ToString());
		}
	}
}
