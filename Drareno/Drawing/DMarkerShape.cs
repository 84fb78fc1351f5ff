/*
 * A rectangle-based shape that draws a marker symbol chosen by MarkerId. The id is resolved
 * through MarkerItem.Lookup into a MarkerItem, which supplies the outline path and the fractions
 * TransX and TransY. Scaled by the current width and height, those fractions give the offset
 * between the stored position and the marker's reference point, and both clipping and grid
 * alignment use that offset. Filling is driven by Filled, and falls back to the pen's brush when
 * no brush is set.
 */
using System.Drawing;
using Drareno.Util;
using Drareno.Xml;


namespace Drareno.Drawing
{
  [XmlFormatter(typeof(Xml.MarkerFormatter))]
  /////////////////////////
  // Class: DMarkerShape
  /////////////////////////
  public class DMarkerShape : DRectBase, IMarker
  {
    /// <summary>
    /// Every constructor assigns this through MarkerId, and the MarkerId getter reads it.
    /// </summary>
    private MarkerItem _marker;
    
    public DMarkerShape() 
    { 
      MarkerId = MarkerId.M00;
    }
    
    public DMarkerShape(MarkerId m) 
    { 
      MarkerId = m; 
    }
    
    public DMarkerShape(float x, float y, 
                        float w, float h, float phi) : base(x, y, w, h, phi) 
    { 
      MarkerId = MarkerId.M00;
    }
    
    public DMarkerShape(float x, float y, float w, float h, MarkerId m) 
           : base(x, y, w, h) 
    { 
      MarkerId = m;
    }
    
    public DMarkerShape(float x, float y, 
                        float w, float h, float phi, MarkerId m) 
           : base(x, y, w, h, phi) 
    { 
      MarkerId = m;
    }
    
    public DMarkerShape(RectF r, MarkerId m) : base(r)
    { 
      MarkerId = m;
    }
    
    public DMarkerShape(DMarkerShape d) : base(d)
    {
      MarkerId = d.MarkerId;
      Filled = d.Filled;
    }

    /////////////////////////////////////////////////////

    public MarkerId MarkerId 
    { 
      get { return _marker.MarkerId; }
      set { _marker = MarkerItem.Lookup(value); }
    }
    
    private bool _filled = false;
    public bool Filled 
    { 
      get { return _filled; } 
      set { _filled = value; }
    }
    
    // boundary = marker's bounding rect
    protected override RectangleF ClipBounds
    {
      get
      {
        RectangleF r = base.ClipBounds;
        // The base rectangle is shifted by the marker offset, so the clip area follows the
        // marker's reference point.
        r.X -= TransX;
        r.Y -= TransY;
        return r;
      }
    }
    
    /// <summary>
    /// The offset in drawing units: with width 10 and a MarkerItem TransX of 0.5, TransX is 5.
    /// </summary>
    internal float TransX { get { return Width * _marker.TransX; } }
    internal float TransY { get { return Height * _marker.TransY; } }

    protected override Brush GetFillBrush(bool useDefault, bool ignore)
    {
      if (_filled)
      {
        // A filled marker without its own brush uses the pen's brush, so it fills in the outline
        // colour.
        if ((Brush == null) && (Pen != null))
          return Pen.Brush;
        return Brush;
      }
      return base.GetFillBrush(useDefault, ignore);
    }

    public void Set(IMarker marker)
    {
      // A null marker leaves this shape unchanged.
      if (marker != null)
      {
        X = marker.X; Y = marker.Y; 
        Width = marker.Width; Height = marker.Height;
        Phi = marker.Phi;
        Filled = marker.Filled;
        MarkerId = marker.MarkerId;
        Brush = marker.Brush; 
        Pen = marker.Pen;
        ShadowOffset = marker.ShadowOffset;
      }
    }

    public override void GridAlign(float gridSize, bool alignPos, bool alignSize)
    {
      // Size is snapped before position, so TransX and TransY below use the new width and height.
      if (alignSize)
      {
        AlignToGrid(ref _w, gridSize);
        AlignToGrid(ref _h, gridSize);
      }
      if (alignPos)
      {
        // The reference point is snapped, not the corner. Example: width 10, TransX fraction 0.5
        // and _x 12.3 give 17.3; if AlignToGrid moves that to 15, _x becomes 10.
        float x = _x + TransX;
        float y = _y + TransY;
        AlignToGrid(ref x, gridSize);
        AlignToGrid(ref y, gridSize);
        _x = x - TransX;
        _y = y - TransY;
      }
    }

    ///////////////////////////////////////

    protected override System.Drawing.Drawing2D.GraphicsPath GetPath()
    {
      // The path is asked for a filled outline when Filled is set or a brush exists.
      return _marker.GetPath(Width, Height, PenWidth, Filled || (Brush != null));
    }

    // for debug purpose only
    public override string ToString()
    {
      return base.ToString() + "; mrk=" + MarkerId.ToString();
    }
  }
}
