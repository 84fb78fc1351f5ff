using System.Collections;

using Drareno.Collections;
using Drareno.Drawing;
using Drareno.Plotting;

namespace Drareno.Pages
{
  /// <summary>
  /// Abstract base class for frames which have a list of plots as alias elements.
  /// </summary>
  public abstract class PlotFrame : Frame, IPlotFrame
  {
    /// <summary>
    /// Constructs a new and empty plot frame.
    /// </summary>
    public PlotFrame() { }
    /// <summary>
    /// Constructs a new and empty plot frame named <c>name</c>.
    /// </summary>
    /// <param name="name"></param>
    public PlotFrame( string name ) : base(name) { }
    /// <summary>
    /// Constructs a new and empty plot frame with a given outer shape (x, y, w, h, phi).
    /// </summary>
    /// <param name="name">the name of the plot frame.</param>
    /// <param name="x">the x-position of the plot frame.</param>
    /// <param name="y">the y-position of the plot frame.</param>
    /// <param name="w">the width of the plot frame.</param>
    /// <param name="h">the height of the plot frame.</param>
    /// <param name="phi">the rotation of the plot frame given in degrees.</param>
    public PlotFrame( string name, float x, float y, float w, float h, float phi)
      : base( name, x, y, w, h, phi ) { }
    /// <summary>
    /// Constructs a new and empty plot frame with a given outer size.
    /// </summary>
    /// <param name="name"></param>
    /// <param name="r"></param>
    public PlotFrame( string name, RectF r ) : base( name, r ) { }

    // must be implemented by derived classes to obtain the right type
    /// <summary>
    /// Returns the list of plots.
    /// </summary>
    public abstract PlotCollection Plots { get; }

    // overrides Frame.AliasElements 
    public override ICollection AliasElements
    {
      get
      {
        // we need the super elements later and the list
        ArrayList al = new ArrayList( base.AliasElements );
        // The plots are appended after the base frame's alias elements. The base elements always
        // come first.
        al.AddRange( Plots );
        return al;
      }
    }
  }

  /// <summary>
  /// Abstract base class for frames which have support for 3D caption display.
  /// </summary>
  public abstract class PlotFrame3D : PlotFrame, IPlotFrame3D
  {
    /// <summary>
    /// Constructs a new and empty plot frame.
    /// </summary>
    public PlotFrame3D() { }
    /// <summary>
    /// Constructs a new and empty plot frame named <c>name</c>.
    /// </summary>
    /// <param name="name"></param>
    public PlotFrame3D( string name ) : base(name) { }
    /// <summary>
    /// Constructs a new and empty plot frame with a given outer shape (x, y, w, h, phi).
    /// </summary>
    /// <param name="name">the name of the plot frame.</param>
    /// <param name="x">the x-position of the plot frame.</param>
    /// <param name="y">the y-position of the plot frame.</param>
    /// <param name="w">the width of the plot frame.</param>
    /// <param name="h">the height of the plot frame.</param>
    /// <param name="phi">the rotation of the plot frame given in degrees.</param>
    public PlotFrame3D( string name, float x, float y, float w, float h, float phi)
      : base( name, x, y, w, h, phi ) { }
    /// <summary>
    /// Constructs a new and empty plot frame with a given outer size.
    /// </summary>
    /// <param name="name"></param>
    /// <param name="r"></param>
    public PlotFrame3D( string name, RectF r ) : base( name, r ) { }
  }
}
