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
		Default				= 0x000B,
		/// <summary>
		/// Write the pages of a container in full, not by file name
		/// </summary>
		SaveAbsolutePaths		= 0x0040,
		/// <summary>
		/// Write the DrawContext of a page
		/// </summary>
		ForcePaperDrawContext	= 0x0080,
		/// <summary>
		/// Write the plot attributes of a 2D plot frame
		/// </summary>
		AlwaysWriteAttributes	= 0x0100,
		/// <summary>
		/// Write the plot attributes of the cylinder plot draw attributes
		/// </summary>
		FullAttributes		= 0x0200,
		Content				= 0x0400,
		NumericCharRef		= 0x0800,
		// Short names used by the option dialogs
		Pens				= IncludePens,
		Brushes				= IncludeBrushes,
		Images				= IncludeImages,
		Attribs				= IncludePlotAttribs,
		Attributes			= IncludePlotAttribs,
		Context				= IncludeDrawContext,
		DrawContextFflag	= IncludeDrawContext,
		Pages				= IncludePages,
		All					= IncludeAll,
		SaveDefault			= Default
	}
}
