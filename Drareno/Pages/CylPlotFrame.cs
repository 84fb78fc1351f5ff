using System;
using System.Drawing;
using System.Collections;

using Drareno.Collections;
using Drareno.Drawing;
using Drareno.Plotting;
using Drareno.Plotting3D;
using Drareno.Plotting3D.Cyl;

namespace Drareno.Pages
{
  /// <summary>
  /// Defines a plot frame wich overwrites DrawForeground to implement special plotting.
  /// </summary>
  public class CylPlotFrame : PlotFrame3D
  {
    /// <summary>
    /// Created by Init in every constructor, so it is never null after construction. It accepts
    /// CylPlot entries.
    /// </summary>
    private PlotCollection _plots;
    private CylPlotViews _views;
    public CylPlotFrame()
    {
      Init();
    }
    /// <summary>
    /// Constructs a new and empty plot frame named <c>name</c>.
    /// </summary>
    /// <param name="name"></param>
    public CylPlotFrame( string name ) : base(name)
    {
      Init();
    }
    /// <summary>
    /// Constructs a new and empty plot frame with a given outer shape (x, y, w, h, phi).
    /// </summary>
    /// <param name="name">the name of the plot frame.</param>
    /// <param name="x">the x-position of the plot frame.</param>
    /// <param name="y">the y-position of the plot frame.</param>
    /// <param name="w">the width of the plot frame.</param>
    /// <param name="h">the height of the plot frame.</param>
    /// <param name="phi">the rotation of the plot frame given in degrees.</param>
    public CylPlotFrame( string name, float x, float y, float w, float h, float phi)
      : base( name, x, y, w, h, phi )
    {
      Init();
    }

    /// <summary>
    /// Constructs a new and empty plot frame with a given outer size.
    /// </summary>
    /// <param name="name"></param>
    /// <param name="r"></param>
    public CylPlotFrame( string name, RectF r ) : base( name, r ) 
    {
      Init();
    }      

    private void Init()
    {
      _plots = new PlotCollection( typeof( CylPlot ) );
      _plots.Changed +=new CollectionEvent( OnPlotsChanged );
      // SetViews hooks the change event and hands the plot list to the views, which keeps both in
      // step.
      SetViews( new CylPlotViews(_plots) );
    }
    
    /// <summary>
    /// Returns the plot views of the cylinder coordinates frame.
    /// </summary>
    /// <returns>a <see cref="Drareno.Plotting3D.Cyl.CylPlotViews">CylPlotViews</see> object.</returns>
    public CylPlotViews Views { get { return _views; } }

    /// <summary>
    /// Returns the list of plots.
    /// </summary>
    /// <returns>a <see cref="Drareno.Plotting.PlotCollection">PlotCollection</see> object.</returns>
    public override PlotCollection Plots { get { return _plots; } }
    
    public override ICollection AliasElements 
    {
      get 
      {
        // we need the super elements later and the list
        ArrayList al = new ArrayList( base.AliasElements );
        // The views are added as alias elements here, while the base class adds the plots. Both
        // end up in the list.
        al.AddRange( (ICollection) _views );

        return al;
      }
    }

    private void OnPlotsChanged( object source, CollectionEventArgs args )
    {
      FireFrameChangedEvent( FrameEventOpCode.FrameChanged, this );
    }

    private void OnPlotViewsChanged( object source, EventArgs args )
    {
      FireFrameChangedEvent( FrameEventOpCode.FrameChanged, this );
    }
    
    internal void SetGrid( int grid, InterpolationMode mode )
    {
      // Each plot is cast with `as`, so an entry that is not a CylPlot would give a null reference
      // at the next line.
      lock ( _plots )
      {
        for ( int i=0; i < _plots.Count; i++ )
        {
          CylPlot p = _plots[i] as CylPlot;
          p.Curves.SetGrid( grid, mode );
        }
      }
    }

    internal void SetViews( CylPlotViews views )
    {
      if ( _views != null )
      {
        // The old views are detached and their plot list is cleared, so they stop raising events
        // for this frame.
        _views.Changed -= new EventHandler( OnPlotViewsChanged );
        _views.SetPlots( null );
      }
      _views = views;
      _views.Changed += new EventHandler( OnPlotViewsChanged );
      _views.SetPlots( _plots );
    }

    protected override void DrawForeground( Graphics gc, object context )
    {
      // All drawing is delegated to the views, which receive the client size and padding.
      _views.Draw( gc, context, ClientSize, Padding );
    }
  }
} 
