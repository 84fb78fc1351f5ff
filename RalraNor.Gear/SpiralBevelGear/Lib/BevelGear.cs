using System;
using System.Runtime.Serialization.Formatters.Binary;

namespace RalraNor.Gear.SpiralBevelGear.Lib
{
	/// <summary> BevelGear is the most fundamental class manipulating bevel gear. It holds the member variables 
	/// such as gear name, basic parameters, MasterFlank and reference points of bevel gear.
	/// </summary>
	[Serializable()]
	public class BevelGear
	{
		#region Private member variables
		string					bvName;
		MasterFlank				masterFlank		= new MasterFlank();	// Master flank of gear.
		BasicParam				basicParams		= new BasicParam();		// Basis parameters of bevel gear.
		string					refTipName;								// Reference tip name for bevel gear for alignment.
		/// <summary>
		/// The array always has two slots, both null until alignment fills them. The comment gives
		/// the order as toe, then heel.
		/// </summary>
		DrarenoBevelPoint[]		refPoints		= new DrarenoBevelPoint[2];// Alignment results of Toe and Heel points.
		bool					isMasterGridCreated;					// True for master grid completion.
		/// <summary>
		/// Set by the caller after both reference points have been hit. Nothing here ties it to the
		/// contents of the array.
		/// </summary>
		bool					isRefPointsHit;							// True for hitting toe and heel points.

		#endregion

		#region Public member variables

		#endregion

		#region Constructor
		/// <summary>
		/// There is no parameterless constructor. Every instance needs a name, although null is
		/// accepted.
		/// </summary>
		public BevelGear(string name)
		{
			Name			= name;
		}
		#endregion

		#region Properties
		
		/// <summary>Gets or sets the name of gear for identification purpose.</summary>
		/// <remarks>
		///		Name property specifies name of gear for identification purpose. 
		///		This is bypassed as the argument of constructor method at initialization.
		/// </remarks>
		/// <example>string name = BevelGear.Name;</example>
		public string			Name			{ get{ return bvName; } set{ bvName = value; } }
		public string			RefTipName		{ get{ return refTipName; } set{ refTipName = value; } }
		/// <summary>
		/// A plain flag that the caller keeps in step with the master flank state. No check is done
		/// here.
		/// </summary>
		public bool				IsMasterGridCreated { get{ return isMasterGridCreated; } set{ isMasterGridCreated = value; } }

		/// <summary>Gets or sets the master flank points.</summary>
		/// <remarks>
		///		This MasterFlank points can be classified into two parts,
		///		one is a set of boundary points that enclose an area where measured points reside
		///		the other is a set of measured points.
		/// </remarks>
		/// <example>MasterFlank masterFlk = BevelGear.MasterFlk;</example>
		public MasterFlank		MasterFlk		{	get {return masterFlank;} 
													// The setter accepts null, which replaces the
													// default master flank created at construction.
													set { masterFlank = value; } 
												}

		//=
		/// <summary> Basisc parameters. tooth number, normal module, mean spiral angle, tooth width, outer pitch cone distance,
		/// orientation type, gear type, etc are included</summary>
		//=
		public BasicParam		BasicParams
		{	get {return basicParams;} 
			// Assigning here shares the given object rather than copying it.
			set { basicParams = value; } 
		}

		// Points related variables.
		public DrarenoBevelPoint[]	RefPoints
		{
			get { return refPoints; }
			// The setter accepts an array of any length, so code that expects two slots must not
			// assume it.
			set { refPoints = value; }
		}
		public bool IsRefPointsHit	{ get{ return isRefPointsHit; } set { isRefPointsHit = value; } }
		#endregion

	}
}
