/*
 * Turns a page into a tree of controls and switches it between design and display. Convert creates
 * the page control through the shared ShapeBuilder, and Parse recursively adds a control per
 * shape, places it on screen and then empties the frame's shape list, so the controls hold the
 * shapes. Design moves shapes back into frames or out again through ConvertCoord while the page is
 * locked. UpdateSize keeps the control size and the paper size in step.
 */
namespace Drareno.Pages.Design
{
  using System;
  using System.Drawing;
  using System.Windows.Forms;
  using System.ComponentModel;
  using Drareno.Util;
  using Drareno.Attributes;
  using Drareno.Drawing;
  using Drareno.Drawing.Design;
  using Drareno.Services;
  using Math = Drareno.Util.Math;

  [Named("Movable", false)]
  [Direction(Dir.NONE)]
  public class PageControl :  FrameControl
  {
    #region STATICS
    /// <summary>
    /// Parse reads this field directly, so it depends on Builder having filled it, as Convert does
    /// first.
    /// </summary>
    static ShapeBuilder _builder; // shape control builder
    static ShapeBuilder Builder {
      get {
        if (_builder == null)
          _builder = ShapeBuilder.Instance;
        return _builder;
      }
    }
    public static PageControl 
      Convert(Drawing.IPage page)
    {
      PageControl p = Builder.Create(page) as PageControl;
      p.Shape = page;
      p.Name = page.Name;
      Parse(0, page, p);
      return p;
    }

    /// <summary>
    /// Creates shape controls for the shapes of a frame and adds them to the given control.
    /// </summary>
    private static void Parse(float relPhi,
      IFrame frame, ShapeControl fc)
    {
      lock (frame.Shapes)
      {
        relPhi += frame.Phi;
        foreach (IShape s in frame.Shapes)
        {
          ShapeControl sc = _builder.Create (s) as ShapeControl;
          // Shapes with no matching control are logged and skipped.
          if (sc == null)
          {
            Logger.LogWarning (null,
              "PageControl.Parse", "Unable to create ShapeControl for type " +
              s.GetType().FullName);
            continue;
          }
          fc.Controls.Add (sc);
          // Offsets by the frame spacing, rotates by the frame's Phi, then adds frame X/Y less the
          // shape's own position to get the origin for ConvertToScreen; the shape also takes on
          // the frame's angle.
          double x1 = s.X + frame.Spacing.Left;
          double y1 = s.Y + frame.Spacing.Top;
          double sinphi = Math.SinD(frame.Phi);
          double cosphi = Math.CosD(frame.Phi);
          double x2 = cosphi * x1 + sinphi * y1;
          double y2 = -sinphi * x1 + cosphi * y1;
          double x3 = x2 - s.X + frame.X;
          double y3 = y2 - s.Y + frame.Y;
          s.Phi += frame.Phi;
          sc.ConvertToScreen(x3, y3);
          if (s is IFrame)
            Parse(relPhi, (IFrame)s, sc); // Recursion : s is a frame
        }
        // The created controls now hold the shapes; ConvertCoord later moves them back into the
        // frame.
        frame.Shapes.Clear();
      }
    }
    #endregion

    #region CONSTRUCTORS AND DESTRUCTORS

    public PageControl() :base()
    {
      _design = true;
      _scalable = null;
    }
    #endregion
    #region VARIABLES
    bool _design;
    IScalable _scalable;
    #endregion
    #region IMPLEMENTATIONS
    public IScalable Scalable {
      get { return _scalable; }
      set { _scalable = value; }
    }

    internal PageBase Page {
      get { return Frame as PageBase; }
    }

    [Browsable(true)]
    public bool Design {
      get => _design;
      set
      {
        if (_design == value)
          return;
        _design = value;
        Page.Design = value;
        Page.Locked = true;
        // Leaving design (false) gathers the child shapes into their frames, and entering design
        // splits them into controls again; the lock spans the conversion and rescale, followed by
        // Sync.
        ConvertCoord(!value);
        Rescale(true);
        Page.Locked = false;
        Page.Sync();
      }
    }

    internal override DrawContext DrawContext {
      get { return Page.DrawContext; }
    }

    protected override IShape CreateShape()
    {
      return new Page();
    }

    public override void InitShape()
    {
      base.InitShape();
      this.Page.PaperInfo.Changed += OnPageChanged;
    }

    void OnPageChanged(object source, EventArgs args)
    {
      UpdateSize();
    }

    protected override void SetBounds()
    {
      if (PageBase.IsResizable(this.Page))
        base.SetBounds();
    }

    protected override void OnBackColorChanged(EventArgs args)
    {
      // Any background colour change is replaced with white.
      BackColor = Color.White;
    }

    protected override void OnVisibleChanged(EventArgs args)
    {
      if (Visible)
        UpdateSize();
      base.OnVisibleChanged (args);
    }

    protected override void OnLocationChanged(EventArgs e)
    {
      System.Drawing.Point p = Location;
      bool c = false;
      // Positive offsets are clamped to zero, so the page can scroll up and left but never sit
      // right of or below the origin; e.g. (5, -10) becomes (0, -10).
      if (p.X > 0)
      {
        p.X = 0;
        c = true;
      }
      if (p.Y > 0)
      {
        p.Y = 0;
        c = true;
      }
      if (c)
        Location = p;
      base.OnLocationChanged (e);
    }

    protected override void OnSizeChanged(EventArgs args)
    {
      UpdateSize();
      base.OnSizeChanged (args);
    }

    public void UpdateSize()
    {
      float scale = ScreenScale;
      PageBase page = Page;
      // A fixed paper format sets the pixel size, e.g. width 210 at scale 2 gives 421. With
      // DEFAULT, the paper size follows the control instead.
      if (page != null && page.PaperInfo.PaperFormat !=
        PaperFormat.DEFAULT)
      {
        Width = (int) (scale * page.PaperInfo.Width + 1);
        Height = (int) (scale * page.PaperInfo.Height + 1);
      }
      else if (page != null)
      {
        page.PaperInfo.Width = Width / scale;
        page.PaperInfo.Height = Height / scale;
      }
    }
    #endregion

    #region UTILITIES
    protected override void OnPaint(PaintEventArgs e)
    {
      PageBase page = Page;
      // Painting runs with the page's Design flag off, and _design is restored afterwards.
      page.Design = false;
      base.OnPaint (e);
      page.Design = _design;
    }
    #endregion
  }
}
