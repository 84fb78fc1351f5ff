/*
 * Holds whether a scale is unified and its position. UnifiedPosition divides the position by 100
 * when unified and gives -1 otherwise; for example, Position 50 gives 0.5. IsEmpty matches the
 * default constructor's state of not unified with position -1.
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
public class ScaleAttrib: AttribBase
{

public ScaleAttrib() { _unify = false; _pos = -1; }
public ScaleAttrib(bool u, float p) { _unify = u; _pos = p; }

public bool Unify { get { return _unify; } set { _unify = value; } }
public float Position { get { return _pos; } set { _pos = value; } }

public float UnifiedPosition { get { return _unify ? 0.01f*_pos : -1; } }

public bool IsEmpty { get { return !_unify && _pos == -1; } }

/// <summary>
/// Set(null) writes position 0, not the -1 the default constructor uses.
/// </summary>
public void Set(ScaleAttrib a)
{
   if (a != null) {
      _unify = a._unify;
      _pos = a._pos;
   } else {
      _unify = false;
      _pos =0;
   }
}

public override string ToString()
{
   return "unify="+_unify+"; pos="+Format(Position);
}

private bool _unify;
private float _pos;
}
}
