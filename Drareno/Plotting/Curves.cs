/*
 * Keeps a plot's named curves in a sorted named list and builds combined axis ranges from them.
 * BaseCurves adds, clears and scales curves and raises the collection's change events. Curves
 * holds plain PlotCurve objects. ShiftedCurves holds PlotShiftedCurve objects, each built from a
 * curve that must already exist in the same plot's Curves.
 */
using System;
using System.Drawing.Design;

using Drareno.Util;
using Drareno.Collections;
using Drareno.Drawing;
using Drareno.Drawing.Design;

namespace Drareno.Plotting 
{
  #region class BaseCurves
  public abstract class BaseCurves: NamedListBase {
    public BaseCurves() {}
    public BaseCurves(Plot2D plot): base(plot) {}
    /// <summary>
    /// A curve already stored under name is taken out first, so the new one ends up as the single
    /// entry for that key. The curve's Name is set to the key, and only an Add event is raised,
    /// even when a previous curve was replaced.
    /// </summary>
    protected void Add(string name, BaseCurve curve) {
      BaseCurve previous=_list[name] as BaseCurve;
      if (previous!=null) {
        _list.Remove(name); // remove from hashmap due to different hascode
      }
      curve.Name = name;
      _list.Add(name, curve);
      FireChangedEvent(CollectionOpCode.Add, curve);
    }
    /// <summary>
    /// Empties the named curve's points but keeps the curve in the list; returns false, with no
    /// event, when the name is not found.
    /// </summary>
    public bool Clear(string name) {
      BaseCurve curve=_list[name] as BaseCurve;
      if (curve!=null) {
        curve.Points.Clear();
        FireChangedEvent(CollectionOpCode.Clear, curve);
      }
      return curve!=null;
    }
		/// <summary>
		/// Only widens the bounds the caller passes in, so they must be seeded first: with xmin 0
		/// and xmax 10 and a curve spanning x 5 to 20, the result is 0 to 20. The scaled flags are
		/// only ever set to true here. Curves with neither flag are skipped without calling their
		/// GetScale.
		/// </summary>
		public void GetScale(ref float xmin, ref float xmax, ref float ymin, ref float ymax,
			ref bool xscaled, ref bool yscaled) {
			float cxmin, cxmax, cymin, cymax;
      BaseCurve curve;
			for (int i=0; i<_list.Count; i++) {
        curve = _list.GetByIndex(i) as BaseCurve;
        if (curve.UseForScaleX || curve.UseForScaleY) {
				  curve.GetScale(out cxmin, out cxmax, out cymin, out cymax);
				  if (curve.UseForScaleX) {
					  xscaled=true; // not so compact
					  xmin = System.Math.Min(xmin, cxmin);
					  xmax = System.Math.Max(xmax, cxmax);
				  }
          if (curve.UseForScaleY) {
					  yscaled=true; // not so compact
					  ymin = System.Math.Min(ymin, cymin);
					  ymax = System.Math.Max(ymax, cymax);
          }
        }
			}
		}
		/// <summary>
		/// Radial ranges come from curves whose UseForScaleY flag is set; bounds and flag follow
		/// the same widen-only rule as GetScale.
		/// </summary>
		public void GetRScale(ref float rmin, ref float rmax, ref bool scaled) {
			float crmin, crmax;
			for (int i=0; i<_list.Count; i++) {
        BaseCurve curve=_list.GetByIndex(i) as BaseCurve;
        if (curve.UseForScaleY) {
				  scaled=true; // not so compact
				  curve.GetRScale(out crmin, out crmax);
				  rmin = System.Math.Min(rmin, crmin);
				  rmax = System.Math.Max(rmax, crmax);
        }
			}
		}
	}
  #endregion

  #region class Curves
	public class Curves: BaseCurves
	{
    public Curves() {}
    public Curves(Plot2D plot): base(plot) {}
    public PlotCurve this[string name] {
      get { return _list[name] as PlotCurve; }
    }
    public PlotCurve this[int index] {
      get { return _list.GetByIndex(index) as PlotCurve; }
    }
    /// <summary>
    /// Returns null when the name is taken; otherwise it creates a curve with closed false.
    /// </summary>
    public override object Add(string name) {
      if (!_list.Contains(name)) {
        PlotCurve curve=new PlotCurve(false);
        Add(name, curve);
        return curve;
      }
      return null;
    }
    public void Add(string name,PlotCurve curve) {
      Add(name, (BaseCurve) curve);
    }
    /// <summary>
    /// An existing curve is kept and only its Closed flag is changed, without raising an event.
    /// </summary>
    public PlotCurve Add(string name, bool closed) {
      PlotCurve curve=this[name];
      if (curve==null) {
        curve = new PlotCurve(closed);
        Add(name, curve);
      } else {
        curve.Points.Closed = closed;
      }
      return curve;
    }
	}
  #endregion

  #region class ShiftedCurves
  public class ShiftedCurves: BaseCurves {
    public ShiftedCurves() {}
    public ShiftedCurves(Plot2D plot): base(plot) {}
    public PlotShiftedCurve this[string name] {
      get { return _list[name] as PlotShiftedCurve; }
    }
    public PlotShiftedCurve this[int index] {
      get { return _list.GetByIndex(index) as PlotShiftedCurve; }
    }
    /// <summary>
    /// Expects "name:origin"; for " s1 : c1 " the trimmed parts are s1 and c1. Returns null when
    /// there is no colon, s1 is already used, the list has no Plot2D, or c1 is not among the plot's
    /// curves.
    /// </summary>
    public override object Add(string name) {
      int p=name.IndexOf(':');
      if (p<0) {
        return null;
      }
      string n1=name.Substring(0, p).Trim(); string n2=name.Substring(p+1).Trim();
      Plot2D plot=Plot as Plot2D;
      if (!_list.Contains(n1) && plot!=null && plot.Curves.Contains(n2)) {
        return Add(n1, n2);
      }
      return null;
    }
    public void Add(string name, PlotShiftedCurve curve) {
      Add(name, (BaseCurve) curve);
    }
    /// <summary>
    /// An existing curve under name is returned as is and origin is ignored; the result is null
    /// when the origin curve does not exist.
    /// </summary>
    public PlotShiftedCurve Add(string name, string origin) {
      PlotShiftedCurve curve=this[name];
      Plot2D plot=Plot as Plot2D;
      if (curve==null && plot!=null && plot!=null) {
        PlotCurve orig=plot.Curves[origin];
        if (orig!=null) {
          curve = new PlotShiftedCurve(origin, orig);
          Add(name, curve);
        }
      }
      return curve;
    }
    

  }
  #endregion
}
