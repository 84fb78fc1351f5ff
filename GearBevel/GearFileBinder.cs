using System;
using System.Collections;
using System.Reflection;
using System.Runtime.Serialization;
using RalraNor.Gear.SpiralBevelGear.Lib;

namespace RalraNor.Gear
{
	/// <summary>
	/// Set on the BinaryFormatter that reads a gear file (*.pdg, *.spb), so that it creates only
	/// the types such a file holds: the gear model's own types (RalraNor.Gear), the lists and
	/// tables they keep their points and parameters in, and the schema number. Any other type in
	/// the file is refused with a SerializationException before an object of it is made.
	/// </summary>
	public class GearFileBinder : SerializationBinder
	{
		private static readonly Type[] systemTypes = { typeof(ArrayList), typeof(Hashtable), typeof(int) };

		public override Type BindToType(string assemblyName, string typeName)
		{
			string assembly = new AssemblyName(assemblyName).Name;
			Assembly model = typeof(Analysis).Assembly;
			if (assembly == model.GetName().Name)
			{
				Type type = model.GetType(typeName);
				if (type != null && type.IsSerializable)
					return type;
			}
			foreach (Type type in systemTypes)
				if (assembly == type.Assembly.GetName().Name && typeName == type.FullName)
					return type;
			throw new SerializationException("The file holds the type " + typeName + ", which is not a gear file type.");
		}
	}
}
