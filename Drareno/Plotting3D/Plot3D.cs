/*
 * Base for 3D plots. It owns a transform and a curve collection and exposes the collection's grid,
 * interpolation and sort settings as its own. Any change in the collection is raised again as the
 * plot's change event, and the curves also serve as the plot's alias elements.
 */
using System.Collections;
using System.ComponentModel;

using Drareno.Util;
using Drareno.Drawing;
using Drareno.Collections;
using Drareno.Plotting;
using Drareno.Plotting.Design;
using Drareno.Drawing3D;

namespace Drareno.Plotting3D {
  public abstract class Plot3D: Plot {

    #region DATA MEMBERS
    private Transform3D   _transform;
    private PlotCurves3D  _curves;
    #endregion

    public Plot3D() {
      _transform = new Transform3D();
      _curves = new PlotCurves3D();
      // Without this handler, edits to the curves would not reach the plot's change listeners.
      _curves.Changed += new CollectionEvent(OnCurvesChanged);
    }

    #region PROPERTIES
    //_Curves_/******************************************************************
[TypeConverter(typeof(NamedListConverter))]
public PlotCurves3D Curves {
  get{ return _curves;
  }
}

    //_Transform_/******************************************************************
public Transform3D Transform {
  get{ return _transform;
  }
  set{
    // Passes the value to the existing transform's Set, so the getter keeps returning the same
    // object.
    _transform.Set(value);
  }
}


    //**********************************************************

    public int PointsOnGrid {
      get { return _curves.PointsOnGrid;
      }
      set { 
        _curves.PointsOnGrid = value;
      }
    }

    public InterpolationMode InterpolationMode {
      get { return _curves.InterpolationMode;
      }
      set { 
        _curves.InterpolationMode = value;
      }
    }

    public PlotCurve3D[] SortedCurves {
      get { return _curves.SortedCurves;
      }
    }

    public PlotCurves3D.SortOrder SortOrder {
      get { return _curves.Order;
      }
      set {
        _curves.Order = value; 
      }
    }

    public override ICollection AliasElements {
      get {
        return _curves;
      }
    }

    #endregion

#region METHODS
    //********************************************************************
    private void OnCurvesChanged(object source, CollectionEventArgs args) {
      FireChangedEvent();
    }

#endregion

   }   // END -  Plot3D

}
