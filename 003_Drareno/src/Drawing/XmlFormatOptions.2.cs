using System;

namespace Drareno.Drawing
{
	/// <summary>
	/// Include aditional or interesting information in the file
	/// </summary>
	[Flags]
	public enum XmlFormatOptions
	{
		None				= 0x0000,
		IncludePens			= 0x0001,
		IncludeBrushes		= 0x0002,
		IncludeImages		= 0x0004,
		IncludePlotAttribs	= 0x0008,
		/// <summary>
		/// Export geometric data with 'Source'
		/// </summary>
		IncludeDrawContext	= 0x0010,
		/// <summary>
		/// Export Page libs separately (if present)
		/// </summary>
		IncludePages		= 0x0020,
		/// <summary>
		/// IncludeAll is the union of all six include flags.
		/// </summary>
		IncludeAll			= 0x003F,
		/// <summary>
		/// exclude Images, DrawContexts and Pages
		/// </summary>
		Default				= 0x000B
	}
}
