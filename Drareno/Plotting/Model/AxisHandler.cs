/*
 * Each public method finds a plot axis, or one tick order of it, from a path, x/y coordinates and
 * an axis flag, then writes the given settings onto it and passes it to UpdateAlias along with the
 * path. Every call logs its arguments through Debug before the lookup, so calls whose target is
 * not found are logged too. The returned bool only says whether the target was found. Pens, fonts
 * and colors arrive as strings and are resolved by GetPen, GetFont and GetColor.
 */
namespace Drareno.Plotting.Model
{
	using Drareno.Util;
	using Drareno.Services;
	using Drareno.Drawing;

	public abstract class AxisHandler : CurvesHandler
	{
		#region Axis Handler 

		public bool SetAxisPos(string path, float x, float y, bool axis, float m)
		{
			Debug("SetAxisPos", FormatAxis(path,x,y,axis)+", pos=" + Format(m));
				
			PlotAxis a = GetPlotAxis(path, x, y, axis);

			if(a!=null)
			{
				a.Position = m;
				// UpdateAlias runs only after the property is set, so it receives the already
				// modified axis.
				UpdateAlias(path, a);
			}
			return (a!=null);
		}
				
		public bool SetAxisPen(string path, float x, float y, bool axis, string pen)
		{
			Debug("SetAxisPen", FormatAxis(path,x,y,axis)+", pen= " + pen);

			PlotAxis a = GetPlotAxis(path, x, y, axis);

			if(a!=null)
			{
				a.Pen = GetPen(pen);
				UpdateAlias(path, a);
			}
			return (a!=null);
		}
		public bool SetAxisRevMode(string path, float x, float y, bool axis, bool enableRev, int makeRev)
		{
			Debug("SetAxisRevMode", FormatAxis(path,x,y,axis) + ", enRev=" + enableRev + ", mkRev=" + makeRev);
			
			PlotAxis a = GetPlotAxis(path, x, y, axis);

			if(a!=null)
			{
				a.SetRev(enableRev, makeRev);
				UpdateAlias(path, a);
			}
			return (a!=null);
		}

		public bool SetAxisAutoScale(string path, float x, float y, bool axis, bool auto)
		{
			Debug("SetAxisAutoScale", FormatAxis(path,x,y,axis)+", auto= " + auto);
			
			PlotAxis a = GetPlotAxis(path, x, y, axis);

			if(a!=null)
			{
				a.AutoScale = auto;
				UpdateAlias(path, a);
			}
			return (a!=null);
		}

		public bool SetAxisShrink(string path, float x, float y, bool axis, float shrinkRef, float shrinkVal)
		{
			Debug("SetAxisShrink", FormatAxis(path,x,y,axis) + ", ref=" + shrinkRef + ", val=" + shrinkVal);
			
			PlotAxis a = GetPlotAxis(path, x, y, axis);

			if(a!=null)
			{
				a.ShrinkRef = shrinkRef;
				a.ShrinkValue = shrinkVal;
				UpdateAlias(path, a);
			}
			return (a!=null);
		}

		public bool SetAxisUnits(string path, float x, float y, bool axis, float fac, string units, float x0, float y0, int style)
		{
			// The integer is cast directly to NumberStyle, so the log shows the enum name rather
			// than the raw number.
			NumberStyle numStyle = (NumberStyle)style;

			Debug("SetAxisUnits", FormatAxis(path,x,y,axis)+", fac= " + Format(fac)
				+", units=" + units+", x0=" + Format(x0)+", y0=" + Format(y0)
				+", style=" + numStyle);

			PlotAxis	ax	= GetPlotAxis(path, x, y, axis);		
			// The unit attribute is built before the null check and is simply dropped when no axis
			// is found.
			UnitAttrib ua	= new UnitAttrib(units, x0, y0, fac, numStyle);

			if(ax!=null)
			{
				ax.Unit = ua;
				UpdateAlias(path, ax);
			}
			return (ax!=null);
		}

		public bool SetAxisMarker(string path, float x, float y, bool axis, int id, float x0, float y0)
		{
			Debug("SetAxisMarker", FormatAxis(path,x,y,axis)+", id= "
				+ id+", x0=" + Format(x0)+", y0=" + Format(y0));

			PlotAxis ax	= GetPlotAxis(path, x, y, axis);		
			Plotting.MarkerAttrib m	= new Plotting.MarkerAttrib(id, x0, y0);

			if(ax!=null)
			{
				ax.Marker = m;
				UpdateAlias(path, ax);
			}
			return (ax!=null);
		}

		public bool SetOneAxisAtt(string path, float x, float y, bool axis, string att, string arg0, float arg1, float arg2)
		{														   
			Debug("SetOneAxisAtt", FormatAxis(path,x,y,axis)+", att= " + att
				+", pen="+arg0+", ref=" + Format(arg1) + ", val=" + Format(arg2) );
			
			PlotAxis ax	= GetPlotAxis(path, x, y, axis);

			if(ax == null)
				return false;

			// UpdateAlias is called before the attribute name is checked, so an unknown name still
			// updates the alias even though false is returned.
			UpdateAlias(path, ax);

			// A null name becomes empty, which falls through to the default case and gets a
			// warning.
			if(att==null)
				att = "";
		
			// Names match case-insensitively, so "PEN" and "pen" do the same thing.
			switch(att.ToLower())
			{
				case "pen": 
					ax.Pen = GetPen(arg0);
					break;
				
				case "asc":
					// Only arg1 is used here; whether scaling turns on is left to
					// Math.GreaterDelta.
					bool scaling	= Math.GreaterDelta((double)arg1);
					ax.AutoScale	= scaling;
					break;

				case "shr":
					float shrinkRef	 = arg1;
					float shrinkVal  = arg2;
			
					// Both values arrive as percentages: arg1=150 gives 1.5 and is clamped to 1,
					// and arg2=-2500 gives -25 and is clamped to -10.
					shrinkRef *=.01f;
					shrinkRef  = System.Math.Min(1f,shrinkRef);
					shrinkRef  = System.Math.Max(0f,shrinkRef);
					shrinkVal *= .01f;
					shrinkVal  = System.Math.Min(10f,shrinkVal);
					shrinkVal  = System.Math.Max(-10f,shrinkVal);
				
				
					// Unlike SetAxisShrink, which stores raw values and leaves AutoScale
					// untouched, this path also switches auto scaling on.
					ax.AutoScale	 = true;
					ax.ShrinkRef     = shrinkRef;
					ax.ShrinkValue   = shrinkVal;
					break;

				case "emr":
					// The floats are truncated, so an enable value of 0.7 becomes 0 and reversal
					// is disabled.
					int enable		 = (int)arg1;
					int makeRev		 = (int)arg2;

					ax.SetRev(enable!=0, makeRev);
					break;

				default:
					// Returns false even though the axis was found and its alias already updated.
					Logger.LogWarning(this, "SetOneAxisAtt", "Unknown Action: '" + att + "'");
					return false;
			}

			return true;
		}

	#endregion

		#region Tic Handler 

		public bool SetTicAtt(string path, float x, float y, bool axis, int ord, float raster, string pen, float len, int auto)
		{
			Debug("SetTicAtt", FormatTick(path, x, y, axis, ord) + ", rast= " + Format(raster) 
				+ ", pen=" + pen + ", len=" + Format(len) + ", auto=" + auto);

			// ord selects which tick order of the axis is changed.
			Tick tx			 = GetTick(path, x, y, axis, ord);
			
			if(tx!=null) 
			{
				tx.Pen			 = GetPen(pen);
				tx.Length		 = len;
				tx.AutoRaster    = auto;
				tx.Raster		 = raster;
				UpdateAlias(path, tx);
			}
			return (tx != null);
		}

		public bool SetTicLab(string path, float x, float y, bool axis, int ord, int fract, bool rtz, float offs, float phi)
		{
			Debug("SetTicLab", FormatTick(path, x, y, axis, ord) + ", fract= " + fract 
				+ ", rtz=" + rtz + ", offs=" + Format(offs) + ", phi=" + Format(phi));

			Tick tx			 = GetTick(path, x, y, axis, ord);
			
			if(tx!=null) 
			{
				tx.FractDigits    = fract;
				// rtz asks for trailing zeroes to be removed, so it is stored inverted.
				tx.TrailingZeroes = !rtz;
				tx.LabelOffset	  = offs;
				tx.LabelDirection = phi;
				UpdateAlias(path, tx);
			}
			return (tx != null);
		}

		public bool SetTicLabAtt(string path, float x, float y, bool axis, int ord, int each, string font, float fsz, string color, string style, int align)
		{
			// The alignment is parsed before logging so the log shows the parsed Align value.
			Align aln	 = AlignedAttrib.ParseAlign(align);
													   
			Debug("SetTicLabAtt", FormatTick(path, x, y, axis, ord) + ", each=" + each 
					+", " + FormatTextAttrib(font, fsz, color, style, aln));

			Tick tx			 = GetTick(path, x, y, axis, ord);
			
			if(tx!=null) 
			{
				tx.LabelEach  = each;
				tx.Font		  = GetFont(font, fsz);
				tx.TextColor  = GetColor(color);
				tx.TextStyle  = TextAttrib.ParseTextStyle(style);
				tx.Align	  = aln;
				UpdateAlias(path, tx);
			}
			return (tx != null);
		}
		#endregion

		#region Grid Handler

		public bool SetTicGrid(string path, float x, float y, bool axis, int ord, float dis, string pen)
		{
			Debug("SetTicGrid", FormatTick(path, x, y, axis, ord) + ", dis= " + Format(dis) + ", pen=" + pen);

			// Only a LinearAxis carries grid settings; any other axis type yields null and false.
			// Here ord appears only in the log text.
			LinearAxis ax		 = GetPlotAxis(path, x, y, axis) as LinearAxis;

			if(ax!=null)
			{
				ax.GridDistance   = dis;
				ax.GridPen		  = GetPen(pen);
				UpdateAlias(path, ax);
			}
			return (ax!=null);
		}

		#endregion
	
};


}
