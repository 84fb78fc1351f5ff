/*
 * Converts plotting objects (unit, marker, end-marker and bar attributes, axes, tick arrays and
 * plots) to and from XML elements. Each formatter registers the type it handles with SetType in
 * its constructor. Format creates an element named FormatName under the given parent and writes
 * attributes or child elements; Parse reads them back into a new object. The axis and plot
 * formatters call the base Format first and then treat node.LastChild as the element the base just
 * appended, so nothing else may be appended to that parent in between. Many values are written
 * only when they differ from a default, so on parse an absent value leaves whatever the new object
 * already holds.
 */
using System;
using System.Xml;
using Drareno.Xml;
using Drareno.Xml.Formatter;
using Drareno.Xml.Formatter.Collections;
using Drareno.Drawing;
using Drareno.Drawing.Xml;

namespace Drareno.Plotting.Xml
{
	/// <summary>
	/// Writes a UnitAttrib as one element whose attributes carry its position, label and number
	/// formatting.
	/// </summary>
	public class UnitAttribFormatter : XmlFormatterAbstr
	{
		public UnitAttribFormatter()
		{
			SetType( typeof( UnitAttrib));
		}

		public override void Format(XmlDocument doc, XmlElement node, object obj)
		{
			UnitAttrib attrib = (UnitAttrib) obj;
			XmlElement elt;
			elt = doc.CreateElement( FormatName);
			node.AppendChild( elt);
			elt.SetAttribute( "X", XmlUtil.FromFloat( attrib.X));
			elt.SetAttribute( "Y", XmlUtil.FromFloat( attrib.Y));
			// Label is written only when non-empty. Parse reads it unconditionally, and
			// GetAttribute returns an empty string for a missing attribute, so a null label comes
			// back as an empty string.
			if ( attrib.Label != null && attrib.Label.Length > 0)
				elt.SetAttribute( "Label", attrib.Label);
			// Factor, FractDigits and Style are omitted when they equal 1, 1 and Partial. For
			// these to survive a round trip unchanged, a new UnitAttrib must start with those same
			// values.
			if ( attrib.Factor != 1)
				elt.SetAttribute( "Factor", XmlUtil.FromFloat( attrib.Factor));
			if ( attrib.FractDigits != 1)
				elt.SetAttribute( "Fract", XmlUtil.FromInt( attrib.FractDigits));
			// Style is stored as the enum member name, which Parse turns back into a value with
			// Enum.Parse.
			if ( attrib.Style != NumberStyle.Partial)
				elt.SetAttribute( "Style", attrib.Style.ToString());
			if ( attrib.AliasKey != null && attrib.AliasKey.Length > 0)
				elt.SetAttribute( "AliasKey", attrib.AliasKey);
		}

		public override object Parse(XmlElement elt)
		{
			UnitAttrib attrib = new UnitAttrib();
			attrib.Label = elt.GetAttribute( "Label");
			string att;
			att = elt.GetAttribute( "X");
			// Format always writes X and Y, but the length checks let a hand-written element
			// without them keep the constructor's values.
			if ( att.Length > 0)
				attrib.X = XmlUtil.ToFloat( att);
			att = elt.GetAttribute( "Y");
			if ( att.Length > 0)
				attrib.Y = XmlUtil.ToFloat( att);
			att = elt.GetAttribute( "Factor");
			if ( att.Length > 0)
				attrib.Factor = XmlUtil.ToFloat( att);
			att = elt.GetAttribute( "Style");
			if ( att.Length > 0)
				attrib.Style = (NumberStyle) Enum.Parse( typeof( NumberStyle), att);
			att = elt.GetAttribute( "Fract");
			if ( att.Length > 0)
				attrib.FractDigits = XmlUtil.ToInt( att);
			att = elt.GetAttribute( "AliasKey");
			if ( att != null && att.Length > 0)
				attrib.AliasKey = att;
			return attrib;
		}
	}


	/// <summary>
	/// Writes a MarkerAttrib as its X and Y attributes plus an optional Proxy child element.
	/// </summary>
	public class MarkerAttribFormatter : XmlFormatterAbstr
	{
		public MarkerAttribFormatter()
		{
			SetType( typeof( MarkerAttrib));
		}

		public override void Format(XmlDocument doc, XmlElement node, object obj)
		{
			MarkerAttrib attrib = (MarkerAttrib) obj;
			XmlElement elt;
			elt = doc.CreateElement( FormatName);
			node.AppendChild( elt);
			elt.SetAttribute( "X", XmlUtil.FromFloat( attrib.X));
			elt.SetAttribute( "Y", XmlUtil.FromFloat( attrib.Y));
			// The proxy is written only when Id is nonzero. With a zero Id no child is written,
			// and Parse then leaves Proxy as the new MarkerAttrib sets it.
			if ( attrib.Id != 0)
				XmlFormatter.Append( doc, elt, "Proxy", attrib.Proxy);
		}

		public override object Parse(XmlElement elt)
		{
			MarkerAttrib attrib = new MarkerAttrib();
			// Unlike the unit formatter, X and Y are read without a presence check, so a missing
			// attribute hands an empty string to XmlUtil.ToFloat.
			attrib.X = XmlUtil.ToFloat( elt.GetAttribute( "X"));
			attrib.Y = XmlUtil.ToFloat( elt.GetAttribute( "Y"));
			XmlElement childelt;
			// The indexer returns the first child element with that name, or null. A child named
			// Marker is accepted when there is no Proxy child, so elements that store the proxy
			// under either name both load.
			childelt = elt["Proxy"];
			if ( childelt == null)
				childelt = elt["Marker"];
			if ( childelt != null)
				attrib.Proxy = (MarkerProxy) XmlFormatter.Extract( childelt, typeof( MarkerProxy));
			return attrib;
		}
	}


	/// <summary>
	/// Writes an EndMarkerAttrib as its Align name and integer Mode, with the same optional proxy
	/// child as a marker.
	/// </summary>
	public class EndMarkerAttribFormatter : XmlFormatterAbstr
	{
		public EndMarkerAttribFormatter()
		{
			SetType( typeof( EndMarkerAttrib));
		}

		public override void Format(XmlDocument doc, XmlElement node, object obj)
		{
			EndMarkerAttrib attrib = (EndMarkerAttrib) obj;
			XmlElement elt;
			elt = doc.CreateElement( FormatName);
			node.AppendChild( elt);
			elt.SetAttribute( "Align", attrib.Align.ToString());
			// Both Align and Mode are always written, and Parse requires them.
			elt.SetAttribute( "Mode", XmlUtil.FromInt( attrib.Mode));
			if ( attrib.Id != 0)
				XmlFormatter.Append( doc, elt, "Proxy", attrib.Proxy);
		}

		public override object Parse(XmlElement elt)
		{
			EndMarkerAttrib attrib = new EndMarkerAttrib();
			// A missing Align attribute gives Enum.Parse an empty string, which throws
			// ArgumentException.
			attrib.Align = (Align) Enum.Parse( typeof( Align), elt.GetAttribute( "Align"));
			attrib.Mode = XmlUtil.ToInt( elt.GetAttribute( "Mode"));
			XmlElement childelt;
			childelt = elt["Proxy"];
			if ( childelt == null)
				childelt = elt["Marker"];
			if ( childelt != null)
				attrib.Proxy = (MarkerProxy) XmlFormatter.Extract( childelt, typeof( MarkerProxy));
			return attrib;
		}
	}

	
	/// <summary>
	/// Derives from PenBrushFormatter so that it can use FormatPen and ExtractPenRef for the bar's
	/// pen.
	/// </summary>
	public class BarAttribFormatter : PenBrushFormatter
	{
		public BarAttribFormatter()
		{
			SetType( typeof( BarAttrib));
		}

		public override void Format(XmlDocument doc, XmlElement node, object obj)
		{
			BarAttrib attrib = (BarAttrib) obj;
			XmlElement elt;
			elt = doc.CreateElement( FormatName);
			node.AppendChild( elt);
			elt.SetAttribute( "X", XmlUtil.FromFloat( attrib.X));
			elt.SetAttribute( "Y", XmlUtil.FromFloat( attrib.Y));
			// Value is written only when nonzero and TickLen only when not 1. Parse leaves the new
			// BarAttrib's values when either attribute is missing.
			if ( attrib.Value != 0)
				elt.SetAttribute( "Value", XmlUtil.FromFloat( attrib.Value));
			if ( attrib.TickLen != 1)
				elt.SetAttribute( "TickLen", XmlUtil.FromFloat( attrib.TickLen));
			if ( attrib.AliasKey != null && attrib.AliasKey.Length > 0)
				elt.SetAttribute( "AliasKey", attrib.AliasKey);
			// Parse accepts either a Pen child, read as a full pen, or a PenRef child read by
			// ExtractPenRef.
			FormatPen( doc, elt, "Pen", attrib.Pen);
		}
		
		public override object Parse(XmlElement elt)
		{
			BarAttrib attrib = new BarAttrib();
			attrib.X = XmlUtil.ToFloat( elt.GetAttribute( "X"));
			attrib.Y = XmlUtil.ToFloat( elt.GetAttribute( "Y"));
			string att;
			att = elt.GetAttribute( "Value");
			if ( att.Length > 0)
				attrib.Value = XmlUtil.ToFloat( elt.GetAttribute( "Value"));
			att = elt.GetAttribute( "TickLen");
			if ( att.Length > 0)
				attrib.TickLen = XmlUtil.ToFloat( att);
			System.Drawing.Pen pen;
			XmlElement childelt;
			childelt = elt[ "Pen"];
			if ( childelt != null)
			{
				// The extracted pen is replaced by whatever PenContainer.Instance.Get returns for
				// it, so the attribute holds the container's instance.
				pen = (System.Drawing.Pen) XmlFormatter.Extract( childelt, typeof( System.Drawing.Pen));
				attrib.Pen = PenContainer.Instance.Get( pen);
			}
			// PenRef is checked after Pen. If both children are present, the reference wins.
			childelt = elt["PenRef"];
			if ( childelt != null)
				attrib.Pen = ExtractPenRef( childelt);
			att = elt.GetAttribute( "AliasKey");
			if ( att != null && att.Length > 0)
				attrib.AliasKey = att;
			return attrib;
		}
	}


	/// <summary>
	/// Writes a PlotAxis as the base element plus child elements for scaling, pen, position, ticks
	/// and optional decorations. Extra children are added for LinearAxis, PolarPlotXAxis and
	/// PolarPlotYAxis.
	/// </summary>
	public class PlotAxisFormatter : PenBrushFormatter
	{
		public PlotAxisFormatter()
		{
			SetType( typeof( PlotAxis));
		}

		public override void Format(XmlDocument doc, XmlElement node, object obj)
		{
			// The base appends the axis element, and LastChild retrieves it so that everything
			// below is added to that same element.
			base.Format( doc, node, obj);
			XmlElement elt = (XmlElement) node.LastChild;
			PlotAxis axis = (PlotAxis) obj;
			// Each `as` cast yields null for other axis kinds, so only the matching subclass
			// section below writes its extra children.
			LinearAxis linear = obj as LinearAxis;
			PolarPlotXAxis polarx = obj as PolarPlotXAxis;
			PolarPlotYAxis polary = obj as PolarPlotYAxis;
			if ( axis.AliasKey != null && axis.AliasKey.Length > 0)
				elt.SetAttribute( "AliasKey", axis.AliasKey);
			XmlElement childelt;

			// M is always written. AllowRev goes through bool.ToString, which gives True or False,
			// and Parse reads it back with Boolean.Parse.
			childelt = doc.CreateElement( "M");
			elt.AppendChild( childelt);
			childelt.SetAttribute( "M1", XmlUtil.FromFloat( axis.M1));
			childelt.SetAttribute( "M2", XmlUtil.FromFloat( axis.M2));
			childelt.SetAttribute( "AllowRev", axis.AllowRev.ToString());

			XmlFormatter.Append( doc, elt, "AutoScale", axis.AutoScale);
			// ScaleMode is omitted for Lin. When it is absent, Parse leaves the axis's existing
			// ScaleMode.
			if ( axis.ScaleMode != ScaleMode.Lin)
				XmlFormatter.Append( doc, elt, "ScaleMode", axis.ScaleMode);
			FormatPen( doc, elt, "Pen", axis.Pen);
			XmlFormatter.Append( doc, elt, "Position", axis.Position);
			XmlFormatter.Append( doc, elt, "Ticks", axis.Ticks);

			// Shrink is written when either value is nonzero, and both values are always written
			// together.
			if ( axis.ShrinkRef != 0 || axis.ShrinkValue != 0)
			{
				childelt = doc.CreateElement( "Shrink");
				elt.AppendChild( childelt);
				childelt.SetAttribute( "Ref", XmlUtil.FromFloat( axis.ShrinkRef));
				childelt.SetAttribute( "Val", XmlUtil.FromFloat( axis.ShrinkValue));
			}

			// Bar, Marker, PScale and Unit are skipped when IsEmpty, and Parse then keeps the
			// axis's own values.
			if ( !axis.Bar.IsEmpty)
				XmlFormatter.Append( doc, elt, "Bar", axis.Bar);
			if ( !axis.Marker.IsEmpty)
				XmlFormatter.Append( doc, elt, "Marker", axis.Marker);
			if ( !axis.PScale.IsEmpty)
				XmlFormatter.Append( doc, elt, "PScale", axis.PScale);
			if ( !axis.Unit.IsEmpty)
				XmlFormatter.Append( doc, elt, "Unit", axis.Unit);
			if ( linear != null)
			{
				if ( linear.GridDistance != 0)
					XmlFormatter.Append( doc, elt, "GridDistance", linear.GridDistance);
				// GridDistance is omitted when zero, but GridPen is always written for a linear
				// axis.
				FormatPen( doc, elt, "GridPen", linear.GridPen);
			}
			if ( polarx != null)
			{
				childelt = doc.CreateElement( "YOfXAxis");
				elt.AppendChild( childelt);
				childelt.SetAttribute( "M", XmlUtil.FromFloat( polarx.MYOfXAxis));
			}
			if ( polary != null)
			{
				childelt = doc.CreateElement( "R");
				elt.AppendChild( childelt);
				childelt.SetAttribute( "R1", XmlUtil.FromFloat( polary.R1));
				childelt.SetAttribute( "R2", XmlUtil.FromFloat( polary.R2));
			}
		}

		public override object Parse(XmlElement elt)
		{
			// The base parse supplies the axis object. The casts below then decide which
			// subclass-only children apply to it.
			PlotAxis axis = (PlotAxis) base.Parse( elt);
			string att;
			att = elt.GetAttribute( "AliasKey");
			if ( att != null && att.Length > 0)
				axis.AliasKey = att;
			LinearAxis linear = axis as LinearAxis;
			PolarPlotXAxis polarx = axis as PolarPlotXAxis;
			PolarPlotYAxis polary = axis as PolarPlotYAxis;
			// Children are handled in document order and unknown names are ignored, so a repeated
			// child overwrites an earlier one. Every child node must be an element, because
			// foreach casts each one to XmlElement.
			foreach ( XmlElement childelt in elt.ChildNodes)
			{
				switch ( childelt.Name)
				{
					case "M":
					{
						axis.AllowRev = Boolean.Parse( childelt.GetAttribute( "AllowRev"));
						float M1, M2;
						M1 = XmlUtil.ToFloat( childelt.GetAttribute( "M1"));
						M2 = XmlUtil.ToFloat( childelt.GetAttribute( "M2"));
						axis.SetM( M1, M2);
						break;
					}
					case "AutoScale":
					{
						axis.AutoScale = (bool) XmlFormatter.Extract( childelt, typeof( bool));
						break;
					}
					case "ScaleMode":
					{
						axis.ScaleMode = (ScaleMode) XmlFormatter.Extract( childelt, typeof( ScaleMode));
						break;
					}
					case "Pen":
					{
						axis.Pen = (System.Drawing.Pen) XmlFormatter.Extract( childelt, typeof( System.Drawing.Pen));
						// The pen is routed through PenContainer.Instance.Get, the same as bar
						// pens.
						axis.Pen = PenContainer.Instance.Get( axis.Pen);
						break;
					}
					case "PenRef":
					{
						axis.Pen = ExtractPenRef( childelt);
						break;
					}
					case "Position":
					{
						axis.Position = (float) XmlFormatter.Extract( childelt, typeof( float));
						break;
					}
					case "Ticks":
					{
						Tick[] ticks = (Tick[]) XmlFormatter.Extract( childelt, typeof( Tick[]));
						// Only the overlap is copied into the axis's existing Ticks array. For
						// example, 3 stored ticks into a 2-slot array copy 2 and drop the third; 1
						// stored tick overwrites slot 0 and leaves slot 1 as it was.
						for ( int i=0; i<Math.Min( ticks.Length, axis.Ticks.Length); i++)
							axis.Ticks[ i] = ticks[ i];
						break;
					}
					case "Shrink":
					{
						axis.ShrinkRef = XmlUtil.ToFloat( childelt.GetAttribute( "Ref"));
						axis.ShrinkValue = XmlUtil.ToFloat( childelt.GetAttribute( "Val"));
						break;
					}
					case "Bar":
					{
						axis.Bar = (BarAttrib) XmlFormatter.Extract( childelt, typeof( BarAttrib));
						break;
					}
					case "Marker":
					{
						axis.Marker = (MarkerAttrib) XmlFormatter.Extract( childelt, typeof( MarkerAttrib));
						break;
					}
					case "PScale":
					{
						axis.PScale = (PaperScaleAttrib) XmlFormatter.Extract( childelt, typeof( PaperScaleAttrib));
						break;
					}
					case "Unit":
					{
						axis.Unit = (UnitAttrib) XmlFormatter.Extract( childelt, typeof( UnitAttrib));
						break;
					}
					case "GridDistance":
					{
						// Children that belong to a subclass are skipped when the parsed axis is
						// not that kind.
						if ( linear == null)
							break;
						linear.GridDistance = (float) XmlFormatter.Extract( childelt, typeof( float));
						break;
					}
					case "GridPen":
					{
						if ( linear == null)
							break;
						linear.GridPen = (System.Drawing.Pen) XmlFormatter.Extract( childelt, typeof( System.Drawing.Pen));
						linear.GridPen = PenContainer.Instance.Get( linear.GridPen);
						break;
					}
					case "GridPenRef":
					{
						if ( linear == null)
							break;
						linear.GridPen = ExtractPenRef( childelt);
						break;
					}
					case "YOfXAxis":
					{
						if ( polarx == null)
							break;
						polarx.MYOfXAxis = XmlUtil.ToFloat( childelt.GetAttribute( "M"));
						break;
					}
					case "R":
					{
						if ( polary == null)
							break;
						polary.R1 = XmlUtil.ToFloat( childelt.GetAttribute( "R1"));
						polary.R2 = XmlUtil.ToFloat( childelt.GetAttribute( "R2"));
						break;
					}
				}
			}
			return axis;
		}
	}


	/// <summary>
	/// Binds PlotCollection to the list formatter, which does all the work.
	/// </summary>
	public class PlotCollFormatter : IListFormatter
	{
		public PlotCollFormatter()
		{
			SetType( typeof( PlotCollection));
		}
	}


	/// <summary>
	/// Binds LegendPoints to the list formatter.
	/// </summary>
	public class LegendPointsFormatter : IListFormatter
	{
		public LegendPointsFormatter()
		{
			SetType( typeof( LegendPoints));
		}
	}


	/// <summary>
	/// Binds LegendCollection to the list formatter.
	/// </summary>
	public class LegendCollFormatter : IListFormatter
	{
		public LegendCollFormatter()
		{
			SetType( typeof( LegendCollection));
		}
	}


	/// <summary>
	/// Binds NamedListBase to the dictionary formatter.
	/// </summary>
	public class NamedListBaseFormatter : IDictionaryFormatter
	{
		public NamedListBaseFormatter()
		{
			SetType( typeof( NamedListBase));
		}
	}


	/// <summary>
	/// Writes a Tick array as one element holding one child per tick.
	/// </summary>
	public class TickArrayFormatter : ArrayFormatter
	{
		public TickArrayFormatter()
		{
			SetType( typeof( Tick[]));
		}

		public override string FormatName
		{
			// The element name is fixed as TickArray and does not depend on the name the base
			// would give.
			get{ return "TickArray";}
		}

		public override void Format(XmlDocument doc, XmlElement node, object obj)
		{
			XmlElement elt = doc.CreateElement( FormatName);
			node.AppendChild( elt);
			Tick[] ticks = (Tick[]) obj;
			// Each tick is formatted as its own child, in array order.
			for ( int i=0; i<ticks.Length; i++)
				XmlFormatter.Format( doc, elt, ticks[ i]);
		}

		public override object Parse(XmlElement elt)
		{
			// The array length equals the number of child nodes, and each child must be an
			// element. An element with no children yields a zero-length array.
			int count = elt.ChildNodes.Count;
			Tick[] ticks = new Tick[ count];
			for ( int i=0; i<count; i++)
			{
				XmlElement childelt = (XmlElement) elt.ChildNodes[ i];
				ticks[ i] = (Tick) XmlFormatter.Parse( childelt);
			}
			return ticks;
		}
	}


	/// <summary>
	/// Writes the properties shared by every Plot: alias key, position, alignment and clipping.
	/// </summary>
	public class PlotFormatter : XmlFormatterAbstr
	{
		public PlotFormatter()
		{
			SetType( typeof( Plot));
		}

		public override void Format(XmlDocument doc, XmlElement node, object obj)
		{
			base.Format (doc, node, obj);
			XmlElement elt = (XmlElement) node.LastChild;
			Plot plot = (Plot) obj;
			if ( plot.AliasKey != null && plot.AliasKey.Length > 0)
				elt.SetAttribute( "AliasKey", plot.AliasKey);
			XmlElement childelt;
			// Bounds holds X and Y. LinearPlotFormatter later finds this same element by name and
			// adds W and H to it.
			childelt = doc.CreateElement( "Bounds");
			childelt.SetAttribute( "X", XmlUtil.FromFloat( plot.X));
			childelt.SetAttribute( "Y", XmlUtil.FromFloat( plot.Y));
			elt.AppendChild( childelt);
			// Align is written only when it is not TopLeft, and Clip only when it is false. When
			// either is absent, Parse keeps the plot's existing value.
			if ( plot.Align != Align.TopLeft)
				XmlFormatter.Append( doc, elt, "Align", plot.Align);
			if ( !plot.Clip)
				XmlFormatter.Append( doc, elt, "Clip", plot.Clip);
		}

		public override object Parse(XmlElement elt)
		{
			Plot plot = (Plot) base.Parse( elt);
			string att;
			att = elt.GetAttribute( "AliasKey");
			if ( att != null && att.Length > 0)
				plot.AliasKey = att;
			XmlElement childelt;
			// Children are dispatched by name, and any name not listed is left for derived
			// formatters.
			foreach ( XmlElement elti in elt.ChildNodes)
			{
				childelt = elti;
				switch ( childelt.Name)
				{
					case "Bounds":
						plot.X = XmlUtil.ToFloat( childelt.GetAttribute( "X"));
						plot.Y = XmlUtil.ToFloat( childelt.GetAttribute( "Y"));
						break;
					case "Align":
						plot.Align = (Align) XmlFormatter.Extract( childelt, typeof( Align));
						break;
					case "Clip":
						plot.Clip = (bool) XmlFormatter.Extract( childelt, typeof( bool));
						break;
				}
			}
			return plot;
		}
	}


	/// <summary>
	/// Adds axes, section markers, scaled shapes, curves and shifted curves to the plot element.
	/// </summary>
	public class Plot2DFormatter : PlotFormatter
	{
		public Plot2DFormatter()
		{
			SetType( typeof( Plot2D));
		}

		public override void Format(XmlDocument doc, XmlElement node, object obj)
		{
			base.Format (doc, node, obj);
			XmlElement elt = (XmlElement) node.LastChild;
			Plot2D plot = (Plot2D) obj;
			// Both axes are always written. Every collection below is written only when it is
			// non-empty.
			XmlFormatter.Append( doc, elt, "XAxis", plot.XAxis);
			XmlFormatter.Append( doc, elt, "YAxis", plot.YAxis);
			if ( !plot.SectionMarkers.IsEmpty)
				XmlFormatter.Append( doc, elt, "SectionMarkers", plot.SectionMarkers);
			if ( plot.ScaledLines.Count > 0)
				XmlFormatter.Append( doc, elt, "ScaledLines", plot.ScaledLines);
			if ( plot.ScaledCircles.Count > 0)
				XmlFormatter.Append( doc, elt, "ScaledCircles", plot.ScaledCircles);
			if ( plot.ScaledLabels.Count > 0)
				XmlFormatter.Append( doc, elt, "ScaledLabels", plot.ScaledLabels);
			if ( plot.Curves.Count > 0)
				XmlFormatter.Append( doc, elt, "Curves", plot.Curves);
			if ( plot.ShiftedCurves.Count > 0)
				XmlFormatter.Append( doc, elt, "ShiftedCurves", plot.ShiftedCurves);
		}

		public override object Parse(XmlElement elt)
		{
			Plot2D plot = (Plot2D) base.Parse( elt);
			// ShiftedCurves is not handled in this loop but after it, so that every curve is
			// available first.
			foreach ( XmlElement childelt in elt.ChildNodes)
			{
				switch ( childelt.Name)
				{
					case "SectionMarkers":
						plot.SectionMarkers = (SectionMarkers) XmlFormatter.Extract( childelt, typeof( SectionMarkers));
						break;
					case "XAxis":
						plot.XAxis = (PlotAxis) XmlFormatter.Extract( childelt, typeof( PlotAxis));
						break;
					case "YAxis":
						plot.YAxis = (PlotAxis) XmlFormatter.Extract( childelt, typeof( PlotAxis));
						break;
					case "ScaledLines":
						// The extracted dictionary is a temporary. Its entries are added one by
						// one into the plot's own collection, and values of an unexpected type
						// become null through the `as` cast.
						System.Collections.IDictionary slines = (System.Collections.IDictionary) XmlFormatter.Extract( childelt, typeof( ScaledLines));
						foreach ( System.Collections.DictionaryEntry spair in slines)
							plot.ScaledLines.Add( spair.Key as string, spair.Value as DLine);
						break;
					case "ScaledCircles":
						System.Collections.IDictionary scircles = (System.Collections.IDictionary) XmlFormatter.Extract( childelt, typeof( ScaledCircles));
						foreach ( System.Collections.DictionaryEntry spair in scircles)
							plot.ScaledCircles.Add( spair.Key as string, spair.Value as DCircle);
						break;
					case "ScaledLabels":
						System.Collections.IDictionary slabels = (System.Collections.IDictionary) XmlFormatter.Extract( childelt, typeof( ScaledLabels));
						foreach ( System.Collections.DictionaryEntry spair in slabels)
							plot.ScaledLabels.Add( spair.Key as string, spair.Value as DTextShapeBase);
						break;
					case "Curves":
						System.Collections.IDictionary curves = (System.Collections.IDictionary) XmlFormatter.Extract( childelt, typeof( Curves));
						foreach ( System.Collections.DictionaryEntry spair in curves)
							plot.Curves.Add( spair.Key as string, spair.Value as PlotCurve);
						break;
				}
			}
			// shifted curves right after curves
			XmlElement shiftedelt = elt[ "ShiftedCurves"];
			// Because this runs after the loop, element order does not matter. Each shifted curve
			// is linked through SetCurve to the entry in plot.Curves named by its CurveRef before
			// it is added. For example, CurveRef "a" needs a curve stored under the key "a".
			if ( shiftedelt != null)
			{
				System.Collections.IDictionary shifted = (System.Collections.IDictionary) XmlFormatter.Extract( shiftedelt, typeof( ShiftedCurves));
				foreach ( System.Collections.DictionaryEntry curve in shifted)
				{
					string key = curve.Key as string;
					PlotShiftedCurve scurve = curve.Value as PlotShiftedCurve;
					PlotCurve refcurve = plot.Curves[ scurve.CurveRef];
					scurve.SetCurve( refcurve);
					plot.ShiftedCurves.Add( key, scurve);
				}
			}
			return plot;
		}
	}


	/// <summary>
	/// Adds the size and even scaling of a LinearPlot on top of the Plot2D output.
	/// </summary>
	public class LinearPlotFormatter : Plot2DFormatter
	{
		public LinearPlotFormatter()
		{
			SetType( typeof( LinearPlot));
		}

		public override void Format(XmlDocument doc, XmlElement node, object obj)
		{
			base.Format (doc, node, obj);
			XmlElement elt = (XmlElement) node.LastChild;
			LinearPlot plot = (LinearPlot) obj;
			// This element was written by PlotFormatter.Format, and W and H are added to it next
			// to X and Y.
			XmlElement childelt = elt[ "Bounds"];
			childelt.SetAttribute( "W", XmlUtil.FromFloat( plot.Width));
			childelt.SetAttribute( "H", XmlUtil.FromFloat( plot.Height));
			// ScaleEven is written only when true. Parse leaves the plot's current value when the
			// element is absent.
			if ( plot.ScaleEven)
				XmlFormatter.Append( doc, elt, "ScaleEven", plot.ScaleEven);
		}

		public override object Parse(XmlElement elt)
		{
			LinearPlot plot = (LinearPlot) base.Parse( elt);
			XmlElement childelt;
			childelt = elt[ "Bounds"];
			// Width and height are read only when a Bounds element exists.
			if ( childelt != null)
			{
				plot.Width = XmlUtil.ToFloat( childelt.GetAttribute( "W"));
				plot.Height = XmlUtil.ToFloat( childelt.GetAttribute( "H"));
			}
			childelt = elt[ "ScaleEven"];
			if ( childelt != null)
				plot.ScaleEven = (bool) XmlFormatter.Extract( childelt, typeof( bool));
			return plot;
		}
	}


	/// <summary>
	/// Binds PolarPlot to the Plot2D handling, adding nothing of its own.
	/// </summary>
	public class PolarPlotFormatter : Plot2DFormatter
	{
		public PolarPlotFormatter()
		{
			SetType( typeof( PolarPlot));
		}
	}


	/// <summary>
	/// Binds PlotArea to the generic formatter.
	/// </summary>
	public class PlotAreaFormatter : XmlGenericFormatterAbstr
	{
		public PlotAreaFormatter()
		{
			SetType( typeof( PlotArea));
		}
	}
}
