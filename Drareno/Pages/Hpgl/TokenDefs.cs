/*
 * Concrete HP/GL command tokens, each a thin adapter that names its two-letter command and
 * forwards to the matching Parser method. Token's static constructor finds these classes by
 * reflection, so each needs a public parameterless constructor and an id not used by any other
 * class. PG acts through Split; IP, SC and RO act in the first, layout pass through Format against
 * PaperInfo; the rest act in the Draw pass. Some Draw handlers pass the Graphics on, while the
 * others call a Parser method that takes no Graphics.
 */
using System;
using System.Drawing;

using Drareno.Drawing;

namespace Drareno.Pages.Hpgl
{
	internal class PageFeedToken : Token
	{
		/// <summary>
		/// The first argument is the registry key that Lookup matches, and the second is only a
		/// display name used by ToString.
		/// </summary>
		public PageFeedToken() : base("PG", "Page Feed")
		{}

		public override bool Split(Parser parser)
		{
			// The page feed answers true when it is found in the input, unlike the base default of
			// false.
			return true;
		}
	}

	internal class InputPointsToken : Token
	{
		public InputPointsToken() : base("IP", "Input Points")
		{}

		public override void Format(Parser parser, PaperInfo info)
		{
			// Input points, scale and rotation are applied in the first pass, so their effect on
			// the layout is in place before the Draw pass begins.
			parser.InputPoints(info);
		}
	}

	internal class ScaleToken : Token
	{
		public ScaleToken() : base("SC", "Scale")
		{}

		public override void Format(Parser parser, PaperInfo info)
		{
			parser.Scale(info);
		}
	}

	internal class RotateToken : Token
	{
		public RotateToken() : base("RO", "Rotate Coord System")
		{}

		public override void Format(Parser parser, PaperInfo info)
		{
			parser.Rotate(info);
		}
	}

	// Plotter Control

	internal class DefaultToken : Token
	{
		public DefaultToken() : base("DF", "Default")
		{}

		public override void Draw(Parser parser, Graphics g)
		{
			// Default and Initialize receive the Graphics but do not pass it on.
			parser.Default();
		}
	}

	internal class InitializeToken : Token
	{
		public InitializeToken() : base("IN", "Initialize")
		{}

		public override void Draw(Parser parser, Graphics g)
		{
			parser.Init();
		}
	}

	// Pen Control

	internal class PenDownToken : Token
	{
		public PenDownToken() : base("PD", "Pen Down")
		{}

		public override void Draw(Parser parser, Graphics g)
		{
			// Pen up and down are given the Graphics, so the pen moves they trigger can draw.
			parser.PenDown(g);
		}
	}

	internal class PenUpToken : Token
	{
		public PenUpToken() : base("PU", "Pen Up")
		{}

		public override void Draw(Parser parser, Graphics g)
		{
			parser.PenUp(g);
		}
	}

	// Vector Plotting

	internal class PlotAbsToken : Token
	{
		public PlotAbsToken() : base("PA", "Plot Absolute")
		{}

		public override void Draw(Parser parser, Graphics g)
		{
			// Absolute and relative plotting use separate Parser methods, so the Parser interprets
			// the coordinates for each mode.
			parser.PlotAbs(g);
		}
	}

	internal class PlotRelToken : Token
	{
		public PlotRelToken() : base("PR", "Plot Relative")
		{}

		public override void Draw(Parser parser, Graphics g)
		{
			parser.PlotRel(g);
		}
	}

	internal class RectAbsToken : Token
	{
		public RectAbsToken() : base("EA", "Edge Rectangle Absolute")
		{}

		public override void Draw(Parser parser, Graphics g)
		{
			// The edge-rectangle commands EA and ER outline a rectangle, while RA and RR below
			// fill one; all four receive the Graphics.
			parser.RectAbs(g);
		}
	}

	internal class RectRelToken : Token
	{
		public RectRelToken() : base("ER", "Edge Rectangle Relative")
		{}

		public override void Draw(Parser parser, Graphics g)
		{
			parser.RectRel(g);
		}
	}

	internal class FillRectAbsToken : Token
	{
		public FillRectAbsToken() : base("RA", "Fill Rectangle Absolute")
		{}

		public override void Draw(Parser parser, Graphics g)
		{
			parser.FillRectAbs(g);
		}
	}

	internal class FillRectRelToken : Token
	{
		public FillRectRelToken() : base("RR", "Fill Rectangle Relative")
		{}

		public override void Draw(Parser parser, Graphics g)
		{
			parser.FillRectRel(g);
		}
	}

	// Character Plotting

	internal class AbsCharSizeToken : Token
	{
		public AbsCharSizeToken() : base("SI", "Absolute Character Size")
		{}

		public override void Draw(Parser parser, Graphics g)
		{
			// SI, CP, SL, DI and ES call Parser methods that take no Graphics.
			parser.CharSize();
		}
	}

	internal class CharPlotToken : Token
	{
		public CharPlotToken() : base("CP", "Character Plot")
		{}

		public override void Draw(Parser parser, Graphics g)
		{
			parser.CharPlot();
		}
	}

	internal class CharSlantToken : Token
	{
		public CharSlantToken() : base("SL", "Character Slant")
		{}

		public override void Draw(Parser parser, Graphics g)
		{
			parser.CharSlant();
		}
	}

	internal class DirectionAbsToken : Token
	{
		public DirectionAbsToken() : base("DI", "Direction Absolute")
		{}

		public override void Draw(Parser parser, Graphics g)
		{
			parser.DirectionAbs();
		}
	}

	internal class ExtraSpaceToken : Token
	{
		public ExtraSpaceToken() : base("ES", "Extra Space")
		{}

		public override void Draw(Parser parser, Graphics g)
		{
			parser.ExtraSpace();
		}
	}

	internal class LabelToken : Token
	{
		public LabelToken() : base("LB", "Label")
		{}

		public override void Draw(Parser parser, Graphics g)
		{
			// Of the character commands, only LB passes the Graphics on, because it renders the
			// label text.
			parser.Label(g);
		}
	}

	internal class LineTypeToken : Token
	{
		public LineTypeToken() : base("LT", "Line Type")
		{}

		public override void Draw(Parser parser, Graphics g)
		{
			parser.LineType();
		}
	}

	internal class FillTypeToken : Token
	{
		public FillTypeToken() : base("FT", "Fill Type")
		{}

		public override void Draw(Parser parser, Graphics g)
		{
			parser.FillType();
		}
	}

	internal class SelectPenToken : Token
	{
		public SelectPenToken() : base("SP", "Select Pen")
		{}

		public override void Draw(Parser parser, Graphics g)
		{
			// Selecting a pen, like line and fill type, is forwarded without the Graphics.
			parser.SelectPen();
		}
	}

	// Labelling and Character Selection

	internal class SelectAltCharsToken : Token
	{
		public SelectAltCharsToken() : base("SA", "Select Alt Charset")
		{}

		public override void Draw(Parser parser, Graphics g)
		{
			// The charset designation and selection commands SA, SS, CA and CS are forwarded
			// without the Graphics.
			parser.SelectAltChars();
		}
	}

	internal class SelectStdCharsToken : Token
	{
		public SelectStdCharsToken() : base("SS", "Select Std Charset")
		{}

		public override void Draw(Parser parser, Graphics g)
		{
			parser.SelectStdChars();
		}
	}

	internal class DesignateAltCharsToken : Token
	{
		public DesignateAltCharsToken() : base("CA", "Designate Alt Charset")
		{}

		public override void Draw(Parser parser, Graphics g)
		{
			parser.DesignateAltChars();
		}
	}

	internal class DesignateStdCharsToken : Token
	{
		public DesignateStdCharsToken() : base("CS", "Designate Std Charset")
		{}

		public override void Draw(Parser parser, Graphics g)
		{
			parser.DesignateStdChars();
		}
	}

	// Windowing

	internal class InputWindowToken : Token
	{
		public InputWindowToken() : base("IW", "Input Window")
		{}

		public override void Draw(Parser parser, Graphics g)
		{
			// The input window is set during the Draw pass, not during layout.
			parser.InputWindow();
		}
	}

	// Extended Plotting

	internal class ExtraSymbolToken : Token
	{
		public ExtraSymbolToken() : base("XB", "Extra Symbol")
		{}

		public override void Draw(Parser parser, Graphics g)
		{
			// The extra-symbol command receives the Graphics so that the parser can draw with it.
			parser.ExtraSymbol(g);
		}
	}
}
