using System;

namespace Drareno.Attributes {
	/// <summary>
	/// Represents the Direction Attribute, that shows if a read/write-class is (or should) using
	/// read/write access.
	/// Use static method Dir Lookup(obj, default) to query the Direction value.
	/// </summary>
	// http://msdn.microsoft.com/library/default.asp?url=/library/en-us/cpguide/html/cpconattributes.asp?frame=true
	[ AttributeUsageAttribute(AttributeTargets.Class, AllowMultiple=false) ]
	public class DirectionAttribute : System.Attribute {
		private Dir _dir;

		/// <summary>
		/// Get the read/write-direction of the transform/service object
		/// </summary>
		public static Dir Lookup(object obj, Dir defaultValue)
		{
			if (obj != null) {
				// Inherited attributes count too, so a subclass gets its base class direction
				// unless it declares its own.
				object[] attribs = obj.GetType().GetCustomAttributes(typeof(DirectionAttribute), true);
				if (attribs != null) foreach (System.Attribute attr in attribs) {
					DirectionAttribute dir = attr as DirectionAttribute;
					// AllowMultiple is false, so the first match is the only one.
					if (dir != null) return dir.Direction;
				}
			}
			// Null objects and types without the attribute both yield the default.
			return defaultValue;
		}
		public DirectionAttribute(Dir dir)
		{
			_dir = dir;
		}
		public Dir Direction {
			get { return _dir; }
		}
		public override string ToString()
		{
			return "[Direction=" + _dir + "]";
		}
	}

	/// <summary>
	/// Represents a Named Attribute in Addins, for queueing and referencing
	/// </summary>
	// http://msdn.microsoft.com/library/default.asp?url=/library/en-us/cpguide/html/cpconattributes.asp?frame=true
	[ AttributeUsageAttribute(AttributeTargets.Class, AllowMultiple=true) ]
	public class NamedAttribute : System.Attribute {
		private string _name;
		private bool _val;

		public static bool LookupNamedAttribute(object obj, string name, bool defaultValue)
		{
			if (obj != null) {
				object[] attribs = obj.GetType().GetCustomAttributes(typeof(NamedAttribute), true);
				if (attribs != null) foreach (System.Attribute attr in attribs) {
					NamedAttribute nmd = attr as NamedAttribute;
					// Several flags may sit on one class; the first whose name matches exactly,
					// case-sensitive, wins, and unmatched names fall back to the default.
					if ((nmd != null) && nmd.Name.Equals(name)) return nmd.Value;
				}
			}
			return defaultValue;
		}

		public NamedAttribute(string name, bool val)
		{
			_name = name;
			_val = val;
		}
		public string Name {
			get { return _name; }
		}
		public bool Value {
			get { return _val; }
		}
		public override string ToString()
		{
			return "[Name=" + _name + ", Value=" + _val + "]";
		}
	}
}
