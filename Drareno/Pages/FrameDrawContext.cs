/*
 * Supplies alignment and text-format settings for drawing a frame's content, read from the
 * attached frame's Alignment. Each private Get accessor returns the frame's own value unless it
 * holds that setting's unset marker: Unused, NaN, null, an empty color, TextStyle.None or
 * UnusedFractDigits. In that case it asks the parent context, recursing while parents are
 * FrameDrawContexts. The public IFullAlignable properties and the named evaluators registered in
 * Init both use these accessors. Their setters discard values, so settings can only be changed on
 * the frames.
 */
using System.Drawing;
using Drareno.Drawing;

namespace Drareno.Pages
{
  public class FrameDrawContext : DrawContext, IFullAlignable
  {    
    #region Fields
    private IFrame _frame;
    #endregion

    #region constructor & destructor
    public FrameDrawContext() : base( false, null )
    {
      _frame = null;
    }
    
    /// <summary>
    /// The given context becomes the parent the accessors fall back to; FrameShapeCollection.Draw
    /// wraps its incoming context this way, so the parent chain follows frame nesting.
    /// </summary>
    public FrameDrawContext(DrawContext context, IFrame frame) 
      : base( false, context )
    {
      _frame = frame;
    }

    #endregion

    #region Properties

    // the frame attached to this draw context
    // we use the frame only to get the alignment
    // the frame will not be drawn or used for clipping
    // the frame will not be removed
    public IFrame Frame { get { return _frame; } }
    
    #endregion

    #region Implementation of IFullAlignable
    public Align Align 
    { 
      get { return GetAlign(); }
      set { }
    }

    public HorAlign HorAlign 
    {
      get { return GetHorAlign(); }
      set { }
    }

    public VertAlign VertAlign
    {
      get { return GetVertAlign(); }
      set {}
    }

    public ImageAlign ImageAlign
    {
      get { return GetImageAlign(); }
      set {}
    }

    public float ImageScale
    {
      get { return (float)GetImageScale(); }
      set {}
    }
    
    public Font Font 
    {
      get { return GetFont(); }
      set {}
    }

    public Color TextColor
    {
      get { return GetTextColor(); }
      set {}
    }

    public TextStyle TextStyle
    {
      get { return GetTextStyle(); }
      set {}
    }

    public NumberStyle NumberStyle
    {
      get { return GetNumStyle(); }
      set {}
    }

    public int FractDigits
    {    
      get { return GetFractDigits(); }
      set {}
    }

      #endregion

    #region Evaluators
    /// <summary>
    /// Each setting is registered under its property name as a delegate, so a lookup by key is
    /// evaluated when it is read, against the current frame and parents, rather than stored as a
    /// snapshot.
    /// </summary>
    protected override void Init()
    {
      base.Init ();

      // Init evaluators
      this["HorAlign"] = new Evaluator( GetHorAlignEval );
      this["VertAlign"] = new Evaluator( GetVertAlignEval );
      this["Align"] = new Evaluator( GetAlignEval );
      this["ImageAlign"] = new Evaluator( GetImageAlignEval );
      this["ImageScale"] = new Evaluator( GetImageScaleEval );
      this["Font"] = new Evaluator( GetFontEval );
      this["TextColor"] = new Evaluator( GetTextColorEval );
      this["TextStyle"] = new Evaluator( GetTextStyleEval );
      this["NumberStyle"] = new Evaluator( GetNumStyleEval );
      this["FractDigits"] = new Evaluator( GetFractDigitsEval );
    }

    #endregion

    #region Evaluator functions
    private object GetHorAlignEval()
    {
      return GetHorAlign();
    }

    private object GetVertAlignEval()
    {
      return GetVertAlign();
    }

    private object GetAlignEval()
    {
      return GetAlign();
    }

    private object GetImageAlignEval()
    {
      return GetImageAlign();
    }

    private object GetImageScaleEval()
    {
      return GetImageScale();
    }

    private object GetFontEval()
    {
      return GetFont();
    }

    private object GetTextColorEval()
    {
      return GetTextColor();
    }

    private object GetTextStyleEval()
    {
      return GetTextStyle();
    }

    private object GetNumStyleEval()
    {
      return GetNumStyle();
    }

    private object GetFractDigitsEval()
    {
      return GetFractDigits();
    }
    #endregion

    #region Property accessor functions

    private HorAlign GetHorAlign()
    {
      // If this frame's HorAlign is Unused and the parent context's frame has a set value, that
      // value is returned. If the parent is a plain DrawContext or null, Unused itself comes back
      // to the caller.
      HorAlign align = _frame.Alignment.HorAlign;
      if ( align == HorAlign.Unused )
      {
        FrameDrawContext pdc = Parent as FrameDrawContext;
        if ( pdc != null )
          align = pdc.GetHorAlign();
      }
      return align;
    }

    private VertAlign GetVertAlign()
    {
      VertAlign align = _frame.Alignment.VertAlign;
      if ( align == VertAlign.Unused )
      {
        FrameDrawContext pdc = Parent as FrameDrawContext;
        if ( pdc != null )
          align = pdc.GetVertAlign();
      }
      return align;
    }

    private Align GetAlign()
    {
      Align align = _frame.Alignment.Align;
      if ( align == Align.Unused )
      {
        FrameDrawContext pdc = Parent as FrameDrawContext;
        if ( pdc != null )
          align = pdc.GetAlign();
      }
      return align;
    }

    private ImageAlign GetImageAlign()
    {
      ImageAlign align = _frame.Alignment.ImageAlign;
      if ( align == ImageAlign.Unused )
      {
        FrameDrawContext pdc = Parent as FrameDrawContext;
        if ( pdc != null )
          align = pdc.GetImageAlign();
      }
      return align;
    }

    private float GetImageScale()
    {
      float scale = _frame.Alignment.ImageScale;
      // Image scale uses NaN as its unset marker, which needs float.IsNaN because NaN never
      // compares equal to itself.
      if ( float.IsNaN(scale) )
      {
        FrameDrawContext pdc = Parent as FrameDrawContext;
        if ( pdc != null )
          scale = pdc.GetImageScale();
      }
      return scale;
    }

    private Font GetFont()
    {
      Font font = _frame.Alignment.Font;
      if ( font == null )
      {
        FrameDrawContext pdc = Parent as FrameDrawContext;
        if ( pdc != null )
          font = pdc.GetFont();
      }
      return font;
    }

    private Color GetTextColor()
    {
      Color color = _frame.Alignment.TextColor;
      // Colors count as unset when ColorContainer.IsEmpty reports them empty rather than through
      // an enum marker.
      if ( ColorContainer.IsEmpty( color ) )
      {
        FrameDrawContext pdc = Parent as FrameDrawContext;
        if ( pdc != null )
          color = pdc.GetTextColor();
      }
      return color;
    }

    private TextStyle GetTextStyle()
    {
      TextStyle style = _frame.Alignment.TextStyle;
      // For text style None means inherit, so a frame cannot select no style while a parent
      // context sets one.
      if ( style == TextStyle.None )
      {
        FrameDrawContext pdc = Parent as FrameDrawContext;
        if ( pdc != null )
          style = pdc.GetTextStyle();
      }
      return style;
    }

    private NumberStyle GetNumStyle()
    {
      NumberStyle style = _frame.Alignment.NumberStyle;
      if ( style == NumberStyle.Unused )
      {
        FrameDrawContext pdc = Parent as FrameDrawContext;
        if ( pdc != null )
          style = pdc.GetNumStyle();
      }
      return style;
    }

    private int GetFractDigits()
    {
      int digits = _frame.Alignment.FractDigits;
      // A digit count equal to NumberFormat.UnusedFractDigits counts as unset and is taken from
      // the parent.
      if ( digits == NumberFormat.UnusedFractDigits )
      {
        FrameDrawContext pdc = Parent as FrameDrawContext;
        if ( pdc != null )
          digits = pdc.GetFractDigits();
      }
      return digits;
    }
    #endregion
  }
}
