/*
 * Cylinder plot data: a diameter and a tolerance range added to the 3D plot's curves. Size always
 * reports an empty size, and neither setter raises a change event.
 */
using System;
using System.ComponentModel;
using Drareno.Drawing;
using Drareno.Drawing3D;

namespace Drareno.Plotting3D.Cyl {
  [TypeConverter(typeof(ExpandableObjectConverter))]
  public class CylPlot: Plot3D {

    #region DATA MEMBERS
    private float         _diameter;
    private Range         _tolerance;
    #endregion
    
    public CylPlot() {
      // Starts with a new Range so Tolerance is not null before it is set.
      _tolerance = new Range();
    }

    public override System.Drawing.SizeF Size {
      get{ return new System.Drawing.SizeF();
      }
    }

    //_Diameter_/*************************************************************
public float Diameter {
  get{ return _diameter;
  }
  set{
    _diameter = value;
  }
}


    //_Tolerance_/**********************************************************
public Range Tolerance {
  get{ return _tolerance;
  }
  set{
    _tolerance = value;
  }
}


   }  // END -  CylPlot

}
