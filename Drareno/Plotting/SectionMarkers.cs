/*
 * Holds the begin and end section marker ids through MarkerProxy objects, where id 0 means unset.
 * GetBegin and GetEnd fall back to the corresponding marker of a supplied default when their id is
 * 0. Set copies only the ids and shares no proxy.
 */
namespace Drareno.Plotting
{
using MpcMath = System.Math;
using System;
using System.ComponentModel;
using Drareno.Util;
using Drareno.Drawing;
using Drareno.Drawing.Design;

[Serializable]
[TypeConverter(typeof(ExpandableObjectConverter))]
public class SectionMarkers
{

public SectionMarkers() {}

public SectionMarkers(int begin, int end)
{
   Begin = begin;
   End   = end;
}

[TypeConverter(typeof(MarkerConverter))] public int Begin
   { get { return _begin.Id; } set { _begin.Id = value; } }

internal MarkerProxy BeginProxy { get { return _begin; } set { _begin = value; } }

[TypeConverter(typeof(MarkerConverter))] public int End
   { get { return _end.Id; } set { _end.Id = value; } }

internal MarkerProxy EndProxy { get { return _end; } set { _end = value; } }

public bool IsEmpty { get { return Begin == 0 && End == 0; } }

public void Set(SectionMarkers s)
{
   if (s != null) {
      Begin = s.Begin;
      End   = s.End;
   } else {
      Begin = 0;
      End   = 0;
   }
}

/// <summary>
/// Example: with Begin 0 this returns the begin marker of def, so def must not be null in that
/// case. Any other id returns this object's own marker.
/// </summary>
public IMarker GetBegin(SectionMarkers def)
{
   if (Begin == 0)
      return def._begin.Marker;
   return _begin.Marker;
}

/// <summary>
/// Works like GetBegin: an End of 0 takes the end marker of def.
/// </summary>
public IMarker GetEnd(SectionMarkers def)
{
   if (End == 0)
      return def._end.Marker;
   return _end.Marker;
}

public override string ToString()
{
   return "begin="+Begin+"; end="+End;
}

private MarkerProxy _begin;
private MarkerProxy _end;
}
}
