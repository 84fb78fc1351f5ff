/*
 * Holds three floats for a paper scale: the scale, a position and a reference value. Zero in all
 * three is the empty state, which Set(null) produces and IsEmpty tests. Set copies the fields
 * directly rather than going through the properties.
 */
namespace Drareno.Plotting
{
using MpcMath = System.Math;
using System;
using System.ComponentModel;
using Drareno.Util;
using Drareno.Drawing;

[Serializable]
[TypeConverter(typeof(ExpandableObjectConverter))]
public class PaperScaleAttrib: AttribBase
{

public PaperScaleAttrib() {}
public PaperScaleAttrib(float s, float p, float r) { _scale = s; _pos = p; _ref = r; }

public float Scale { get { return _scale; } set { _scale = value; } }
public float Position { get { return _pos; } set { _pos = value; } }
public float Ref { get { return _ref; } set { _ref = value; } }

public bool IsEmpty { get { return _scale == 0 && _pos == 0 && _ref == 0; } }

public void Set(PaperScaleAttrib a)
{
   if (a != null) {
      _scale = a._scale;
      _pos = a._pos;
      _ref = a._ref;
   } else
      _scale =_pos = _ref = 0;
}

public override string ToString()
{
   return "scale="+Format(Scale)+"; pos="+Format(Position)+"; ref="+Format(Ref);
}

private float _scale;
private float _pos;
private float _ref;
}
}
