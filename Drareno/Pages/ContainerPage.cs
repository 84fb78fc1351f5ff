/*
 * Lays out up to nine sub-pages in a grid on one page and draws each one scaled into its cell.
 * Sub-pages sit in fixed slots of a nine-element array. UpdateChildSize picks the grid from
 * PageCount, or from the highest occupied slot when PageCount is zero, and from the paper
 * orientation. It reruns when PageCount or paper info changes, and on Add and Remove in automatic
 * mode. Changes in any contained page are re-raised as this page's own frame change, and
 * DrawForeground and GetLayoutArea both read slots row by row from slot 0.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

using Drareno.Drawing;

namespace Drareno.Pages
{
  public class ContainerPage : PageBase, IContainerPage
  {
    /// <summary>
    /// Size of the slot array and the largest PageCount; the layout switch has grids for one to
    /// nine pages.
    /// </summary>
    public static readonly int MaxPageCount = 9;

    #region Fields
    private IPage[] _pages;
    private int _count;
    private int _rows;
    private int _cols;
    private bool _rotate;
    #endregion

    public ContainerPage() 
    {
      Init();
    }
    
    public ContainerPage(int pnr) : base(pnr)
    {
      Init();
    }

    public ContainerPage(int pageNr, PaperInfo paper)
      : base(pageNr, paper)
    {
      Init();
    }

    private void Init()
    {
      _pages = new IPage[MaxPageCount];
      _count = 0;
      _rotate = true;
      PaperInfo.AllMargins = 0.0f;
      // _count is already 0, so this assignment does not trigger a layout pass; zero selects the
      // automatic grid size.
      PageCount = 0;
    }

    /// <summary>
    /// Wraps any index into 0..8 so the indexer never leaves the array: 10 maps to 1, and -1 gives
    /// -1 % 9 = -1, plus 9 = 8.
    /// </summary>
    private int NormIndex( int index )
    {
      int i = index % MaxPageCount;
      if ( i < 0 )
        i += MaxPageCount;
      return i;
    }

    public IPage this[int index]
    {
      get { return _pages[ NormIndex(index) ]; }
      set 
      {
        // Moves the Changed subscription from the old occupant to the new one so a replaced page
        // stops forwarding events; every stored page must also be an IFrame or the cast throws.
        // Unlike Add and Remove, this does not recompute the grid.
        int i = NormIndex( index );
        if ( _pages[i] != null )
          ((IFrame)_pages[i]).Changed -= new FrameEventHandler(OnContainedPageChanged);

        _pages[i] = value; 

        if ( _pages[i] != null )
          ((IFrame) _pages[i]).Changed += new FrameEventHandler(OnContainedPageChanged);
      }
    }

    public IPage[] Pages 
    {
      // Returns the live slot array itself, so writes through it skip the event wiring done by the
      // indexer, Add and Remove.
      get { return _pages; }
    }

    public string[] PageNames
    {
      get
      {
        string[] names = new string[_pages.Length];
        for ( int i=0; i < _pages.Length; i++ )
          names[i] = ( _pages[i] != null ) ? _pages[i].DefaultFileName : "";
        return names;
      }
    }

    public int PageCount
    {
      get { return _count; }
      set 
      {
        // Clamps to 0..9, so 12 becomes 9 and -3 becomes 0; only a real change triggers a
        // relayout.
        int n = Math.Max(Math.Min(value, MaxPageCount),0);
        if ( _count != n )
        {
          _count = n;
          UpdateChildSize();
        }
      }
    }

    public bool RotateLeft
    {
      get { return _rotate; }
      set
      {
        if ( _rotate != value )
        {
          _rotate = value;
          FireFrameChangedEvent(FrameEventOpCode.FrameChanged, this);
        }
      }
    }

    /// <summary>
    /// Fills the first empty slot and returns false when the page is null or all nine slots are
    /// taken; the same page can be added twice. The grid is recomputed only in automatic mode,
    /// because a fixed PageCount does not depend on which slots are filled.
    /// </summary>
    public bool Add( IPage page )
    {
      for ( int i=0; i < _pages.Length && page != null; i++ )
      {
        if ( _pages[i] == null )
        {
          _pages[i] = page;
          ((IFrame)_pages[i]).Changed += new FrameEventHandler(OnContainedPageChanged);

          if ( PageCount < 1 )
            UpdateChildSize();      
          return true;
        }
      }
      return false;
    }
    

    public bool Remove( IPage page )
    {
      for ( int i=0; i < _pages.Length && page != null; i++ )
      {
        if ( _pages[i] == page )
        {
          ((IFrame)_pages[i]).Changed -= new FrameEventHandler(OnContainedPageChanged);
          _pages[i] = null;
          if ( PageCount < 1 )
            UpdateChildSize();
          
          return true;
        }
      }
      return false;
    }
    
    private void OnContainedPageChanged(object source, FrameEventArgs args)
    {
      // forward event
      FireFrameChangedEvent(FrameEventOpCode.FrameChanged, source as IFrame);
    }

    protected override void OnPaperInfoChanged()
    {
      UpdateChildSize();
      base.OnPaperInfoChanged ();
    }

    internal void UpdateChildSize()
    {
      if ( _pages == null ) return;

      // In automatic mode n is one past the highest occupied slot, not the number of pages. With
      // pages in slots 0 and 4, n = 5, which in portrait gives 3 rows by 2 columns and leaves
      // slots 1 to 3 as empty cells.
      int n = _count;
      if ( n < 1 ) 
      {
        n = 0;
        for ( int i=0; i < _pages.Length; i++ )
        {
          if ( _pages[i] != null )
            n = i + 1;
        }
      }

      switch ( n )
      {
        case 1:
          _rows = 1; _cols = 1;
          break;
        case 2:
          _rows = PaperInfo.Portrait ? 2 : 1;
          _cols = PaperInfo.Portrait ? 1 : 2;
          break;
        case 3:
          _rows = PaperInfo.Portrait ? 3 : 1;
          _cols = PaperInfo.Portrait ? 1 : 3;
          break;
        case 4:
          _rows = 2; _cols = 2;
          break;
        case 5:
        case 6:
          _rows = PaperInfo.Portrait ? 3 : 2;
          _cols = PaperInfo.Portrait ? 2 : 3;		  
          break;
        case 7:
        case 8:
          _rows = PaperInfo.Portrait ? 4 : 2;
          _cols = PaperInfo.Portrait ? 2 : 4;		  
          break;
        case 9:
          _rows = 3; _cols = 3;
          break;

        default:
          _rows = 1; _cols = 1;
          break;
      }
      
      FireFrameChangedEvent(FrameEventOpCode.FrameChanged, this);
    }

    /// <summary>
    /// Cells are numbered row by row, with half the padding on each side. For ClientWidth 200, two
    /// columns and Padding.X 10, cell 3 starts at x = 1*100 + 5 = 105 and is 90 wide. Numbers
    /// outside the current grid return RectangleF.Empty.
    /// </summary>
    public RectangleF GetLayoutArea( int pageNr )
    {
      if ( pageNr < 0 || pageNr >= _rows * _cols ) 
        return RectangleF.Empty;

      float wb = ClientWidth / _cols;
      float hb = ClientHeight / _rows;
      float px = Padding.X;
      float py = Padding.Y;

      int rn = pageNr / _cols;
      int cn = pageNr % _cols;
      float x = cn * wb + px / 2;
      float y = rn * hb + py / 2;
      float w = wb - px;
      float h = hb - py;

      return new RectangleF(x, y, w, h);
    }

    protected override void DrawForeground(Graphics g, object context)
    {

      DrawContext dc = context as DrawContext;

      Pen clip = null;
      bool dmode = ( dc != null ) ? dc.GetBool("Design.DesignMode" ) : false;
      
      if ( dmode ) 
        clip = dc.GetPen("Design.ClipPen");

      float wb = ClientWidth / _cols;
      float hb = ClientHeight / _rows;
      float px = Padding.X;
      float py = Padding.Y;

      int index = 0;

      for ( int rn=0; rn < _rows; rn++ )
      {
        for ( int cn=0; cn < _cols; cn++ )
        {
          // Slots are taken row by row, matching GetLayoutArea, so slots beyond rows*cols are not
          // drawn.
          IPage frame= _pages[ index++ ];
          float x = cn * wb + px / 2;
          float y = rn * hb + py / 2;
          float w = wb - px;
          float h = hb - py;
          if ( clip != null )
          {
            // Draw Border rectangle
            g.DrawRectangle( clip, x, y, w, h );

            // Draw default name
            if ( frame != null )
            {
              Brush nb = dc.GetBrush("Design.TextBrush");
              Font nf = FontInfo.ScaleFont(g, dc.GetFont("Design.TextFont"));
              g.DrawString( frame.DefaultFileName, nf, nb, x, y);
            }
          }

          if ( frame != null )
          {
            GraphicsState gs = g.Save();
              
            g.TranslateTransform( x, y );

            // distortion free scaling
            float dxNorm = w / frame.Width;
            float dyNorm = h / frame.Height;
            float sNorm = Math.Min( dxNorm, dyNorm );
          
            float dxRot  = w / frame.Height;
            float dyRot  = h / frame.Width;
            float sRot  = Math.Min( dxRot, dyRot );

            // sNorm is the largest uniform scale that fits the page upright, and sRot the largest
            // that fits it turned by 90°. A 100x200 page in a 100x50 cell gives sNorm = min(1,
            // 0.25) = 0.25 and sRot = min(0.5, 0.5) = 0.5, so it is drawn rotated; ties also go to
            // the rotated branches.
            if ( sNorm > sRot )
            {
              // frame.Width * (dxNorm - sNorm) is the cell width minus the scaled page width, so
              // half of it centres the page; height works the same way.
              g.TranslateTransform( frame.Width * ( dxNorm - sNorm ) / 2, frame.Height * ( dyNorm - sNorm)/2);
              g.ScaleTransform(sNorm, sNorm);
            }
            else if ( _rotate )
            {
              // rotate data by  -90°
              g.RotateTransform( -90 );
              // After turning the axes, the page is centred along them, and the extra shift by -h
              // (by -w in the +90° branch) brings the turned content back into the cell at the
              // current origin.
              g.TranslateTransform( frame.Width  * ( dyRot - sRot ) / 2, frame.Height * ( dxRot - sRot ) / 2);
              g.TranslateTransform( - h, 0 );
              g.ScaleTransform(sRot, sRot);
            }
            else
            {
              // rotate data by +90°
              g.RotateTransform( 90 );
              g.TranslateTransform( frame.Width  * ( dyRot - sRot ) / 2, frame.Height * ( dxRot - sRot ) / 2);
              g.TranslateTransform( 0, -w );
              g.ScaleTransform(sRot, sRot);
            }
          
            // Each sub-page draws with its own DrawContext, not the context passed in here.
            frame.Draw(g, frame.DrawContext);

            g.Restore( gs );
          }
        }
      } 
    }
  }
}
