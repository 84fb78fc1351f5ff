using System;
using System.Collections;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using RalraNor.Gear.SpiralBevelGear.Lib;

namespace RalraNor.Gear
{
	/// <summary>
	/// Reads a spiral bevel gear file (*.spb) of the older bevel gear program for File > Open.
	/// The file holds, serialized one after the other with the BinaryFormatter (as the .pdg files
	/// are), the gears and, keyed by gear name, what the measurement of each gear needs:
	///   ArrayList of BevelGear,
	///   Hashtable gear name -> MeasParams,
	///   Hashtable gear name -> Topograph,
	///   Hashtable gear name -> Pitch.
	/// A file name without a folder is looked for in the default gear folder.
	/// </summary>
	public class DataManagerWrapper
	{
		private ArrayList gears = new ArrayList();
		private Hashtable measParams = new Hashtable();
		private Hashtable topographs = new Hashtable();
		private Hashtable pitches = new Hashtable();

		/// <summary>
		/// Reads the whole file at once. A file that cannot be read leaves no gears, which the
		/// caller reports as a failure to create the gear object.
		/// </summary>
		public DataManagerWrapper(string fileName, string defaultPath)
		{
			if (Path.GetDirectoryName(fileName) == "")
				fileName = Path.Combine(defaultPath, fileName);
			try
			{
				using (Stream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
				{
					IFormatter formatter = new BinaryFormatter();
					formatter.Binder = new GearFileBinder();
					gears = (ArrayList)formatter.Deserialize(stream);
					measParams = (Hashtable)formatter.Deserialize(stream);
					topographs = (Hashtable)formatter.Deserialize(stream);
					pitches = (Hashtable)formatter.Deserialize(stream);
				}
			}
			catch (Exception)
			{
				gears = new ArrayList();
			}
		}

		public ArrayList GetBevelObjects()
		{
			return gears;
		}

		/// <summary>
		/// Puts the stored measuring parameters of the named gear into the measurement; a gear
		/// without stored parameters keeps the defaults.
		/// </summary>
		public void GetBasicMeasParams(string gearName, ref Measure measure)
		{
			MeasParams stored = measParams[gearName] as MeasParams;
			if (stored != null)
			{
				if (stored.mesItems == null) stored.mesItems = new MeasItems(); // [NonSerialized]: not in the file
				measure.measParams = stored;
			}
		}

		public Topograph GetTopographyObject(string gearName)
		{
			Topograph stored = topographs[gearName] as Topograph;
			return stored != null ? stored : new Topograph();
		}

		public Pitch GetPitchObject(string gearName)
		{
			Pitch stored = pitches[gearName] as Pitch;
			return stored != null ? stored : new Pitch();
		}
	}
}
