/*
 * Places a marker: a marker id held through a MarkerProxy, plus an x/y offset. The id is read and
 * written through the proxy, and Marker resolves the proxy's marker object. Set(null) clears
 * everything to zero, which is the state IsEmpty checks.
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
public class MarkerAttrib: AttribBase
{
public MarkerAttrib() {}

public MarkerAttrib(int id, float x, float y)
{
   Id = id;
   X  = x;
   Y  = y;
}

[TypeConverter(typeof(MarkerConverter))] public int Id
   { get { return _marker.Id; } set { _marker.Id = value; } }
public IMarker Marker { get { return _marker.Marker; } }
internal MarkerProxy Proxy { get { return _marker; } set { _marker = value; } }
public float X { get { return _posX; } set { _posX = value; } }
public float Y { get { return _posY; } set { _posY = value; } }

public bool IsEmpty
   { get { return Id == 0 && X == 0 && Y == 0; } }

/// <summary>
/// Only the id is copied into this object's own proxy; the proxy of a is not shared.
/// </summary>
public void Set(MarkerAttrib a)
{
   if (a != null) {
      Id  = a.Id;
      X   = a.X;
      Y   = a.Y;
   } else {
      Id  = 0;
      X   = 0;
      Y   = 0;
   }
}

public override string ToString()
{
   return "id="+Id+"; x="+Format(X)+"; y="+Format(Y);
}

private MarkerProxy _marker;
private float       _posX;
private float       _posY;
}
}
