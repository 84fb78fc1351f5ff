/*
 * Holds eight free-text header fields for a plot, each exposed through a plain get/set property
 * that does no checking.
 */
using System;

namespace RalraNor.Gear.SpiralBevelGear.Lib
{
	/// <summary>
	/// Summary description for PlotInformation.
	/// </summary>
	[Serializable()]
	public class PlotInformation
	{
		#region Declaration of member variables

		/// <summary>
		/// Every field starts as an empty string rather than null, so readers get text even when
		/// nothing was assigned.
		/// </summary>
		string	drawingNo	= "";
		string	programNo	= "";
		string	partNumber	= "";
		string	notation	= "";
		string	serialNumber= "";
		string	inspector	= "";
		string	machineID	= "";
		string	dateTime	= "";

		#endregion

		#region Properties
		public string	DrawingNo
		{
			get{ return drawingNo; }
			set{ drawingNo = value; }
		}
		public string	ProgramNo
		{
			get{ return programNo; }
			set{ programNo = value; }
		}
		public string	PartNumber
		{
			get{ return partNumber; }
			set{ partNumber = value; }
		}
		public string	Notation
		{
			get{ return notation; }
			set{ notation = value; }
		}
		public string	SerialNumber
		{
			get{ return serialNumber; }
			set{ serialNumber = value; }
		}
		public string	Inspector
		{
			get{ return inspector; }
			set{ inspector = value; }
		}
		public string	MachineID
		{
			get{ return machineID; }
			set{ machineID = value; }
		}
		/// <summary>
		/// Keeps the date and time as text exactly as assigned; nothing here parses or formats it.
		/// </summary>
		public string	DateTime
		{
			get{ return dateTime; }
			set{ dateTime = value; }
		}

		#endregion
	}
}
