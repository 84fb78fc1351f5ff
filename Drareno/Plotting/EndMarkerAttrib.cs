/*
 * Describes a marker at a line end: a marker id held through a MarkerProxy, an integer mode and an
 * alignment. The cleared state is id 0, mode 0 and Center|Middle alignment; Set(null) restores it
 * and IsEmpty tests for it.
 */
namespace Drareno.Plotting
{
using MpcMath = System.Math;
using System;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using Drareno.Util;
using Drareno.Drawing;
using Drareno.Drawing.Design;

[Serializable]
[TypeConverter(typeof(ExpandableObjectConverter))]
public class EndMarkerAttrib: AttribBase
{

[TypeConverter(typeof(MarkerConverter))] public int Id
   { get { return _marker.Id; } set { _marker.Id = value; } }
public IMarker Marker { get { return _marker.Marker; } }
internal MarkerProxy Proxy { get { return _marker; } set { _marker = value; } }
public int Mode { get { return _mode; } set { _mode = value; } }
public Align Align { get { return _align; } set { _align = value; } }

public bool IsEmpty
   { get { return Id == 0 && Mode == 0 && Align == (Align.Center|Align.Middle); } }

/// <summary>
/// Copies by value: only the id reaches this object's proxy, and the proxy of a is not shared.
/// </summary>
public void Set(EndMarkerAttrib a)
{
   if (a != null) {
      Id      = a.Id;
      Mode    = a.Mode;
      Align   = a.Align;
   } else {
      Id      = 0;
      Mode    = 0;
      Align   = Align.Center|Align.Middle;
   }
}

public override string ToString()
{
   return "id="+Id+"; mode="+Mode+"; align="+Align;
}

private Align _align;
private MarkerProxy _marker;
private int _mode;
}
}
