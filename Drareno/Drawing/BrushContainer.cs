namespace Drareno.Drawing
{
  using System;
  using System.Collections;
  using System.ComponentModel;
  using System.Drawing.Drawing2D;
  using System.IO;
  
  using Drareno.Services;
  using Drareno.Services.Drawing;
  using Drareno.Util;
  using Drareno.Xml;

  using BrushConverterStd=Drareno.Drawing.Design.BrushConverterStd;

  using System.Drawing;

  /// <summary>
  /// Singleton registry of named brushes, used through Instance. Names are solid colours, colour
  /// indices, special names, or '*' descriptors that are parsed and cached.
  /// </summary>
  public class BrushContainer : ContainerBase, IBrushService
  {

    // ---------------- CLASS INTERN DOWN ---------------

    public class Data : ContainerData
    {
      // used for serialization
      public SortedList   List;

      public Data()
      {
      }
    }

    // ---------------- CLASS INTERN UP ---------------


    // --------------------------------------------------

    /// <summary>
    /// Parse string into WrapMode argument, default is Tile
    /// </summary>
    /// <param name="wrap">WrapMode as string</param>
    /// <returns></returns>
    private static WrapMode ParseWrapMode(String wrap)
    {
      WrapMode ret = WrapMode.Tile;
      if (wrap != null)
      {
        try 
        {
          // The parse ignores case. Unknown text leaves the default Tile in place.
          ret = (WrapMode) Enum.Parse(typeof(WrapMode), wrap, true);
        }
        catch (Exception)
        {
        }
      }
      return ret;
    }

    /// <summary>
    /// Parse string into HatchStyle argument, default is Horizontal
    /// </summary>
    /// <param name="hatch">HatchStyle as string</param>
    /// <returns></returns>
    private static HatchStyle ParseHatchStyle(String hatch)
    {
      HatchStyle ret = HatchStyle.Horizontal;
      if (hatch != null)
      {
        try
        {
          // The parse ignores case. Unknown text leaves the default Horizontal in place.
          ret = (HatchStyle) Enum.Parse(typeof(HatchStyle), hatch, true);
        }
        catch (Exception)
        {
        }
      }
      return ret;
    }

    /// <summary>
    /// Compare brush definitions.
    /// </summary>
    /// <param name="br1">brush 1</param>
    /// <param name="br2">brush 2</param>
    /// <returns></returns>
    public static bool Equals(Brush br1, Brush br2)
    {
      if (br1 == br2)
        return true;

      if (br1 == null || br2 == null)
        return false;

      SolidBrush  sb1 = br1 as SolidBrush;
      SolidBrush  sb2 = br2 as SolidBrush;
      if (sb1 != null && sb2 != null)
      {
        return EqualsSolid(sb1, sb2);
      }
      
      TextureBrush tb1 = br1 as TextureBrush;
      TextureBrush tb2 = br2 as TextureBrush;
      if (tb1 != null && tb2 != null)
      {
        return EqualsTexture(tb1, tb2);
      }

      HatchBrush  hb1 = br1 as HatchBrush;
      HatchBrush  hb2 = br2 as HatchBrush;
      if (hb1 != null && hb2 != null)
      {
        return EqualsHatch(hb1, hb2);
      }

      LinearGradientBrush gb1 = br1 as LinearGradientBrush;
      LinearGradientBrush gb2 = br2 as LinearGradientBrush;
      if (gb1 != null && gb2 != null)
      {
        return EqualsGradient(gb1, gb2);
      }

      return false;
    }


    /// <summary>
    /// Compare solid brushes.
    /// </summary>
    /// <param name="br1">brush 1</param>
    /// <param name="br2">brush 2</param>
    /// <returns></returns>
    public static bool EqualsSolid(SolidBrush br1, SolidBrush br2)
    {
      if (br1 == br2)
        return true;

      if (br1 == null || br2 == null)
        return false;

      return ColorContainer.Equals(br1.Color, br2.Color);
    }

    /// <summary>
    /// Compare texture brushes.
    /// </summary>
    /// <param name="br1">brush 1</param>
    /// <param name="br2">brush 2</param>
    /// <returns></returns>
    public static bool EqualsTexture(TextureBrush br1, TextureBrush br2)
    {
      if (br1 == br2)
        return true;

      if (br1 == null || br2 == null)
        return false;

      // Images are compared by reference, so two loads of the same picture are not equal.
      return (br1.Image == br2.Image) && (br1.WrapMode == br2.WrapMode);
    }

    /// <summary>
    /// Compare hatched brushes.
    /// </summary>
    /// <param name="br1">brush 1</param>
    /// <param name="br2">brush 2</param>
    /// <returns></returns>
    public static bool EqualsHatch(HatchBrush br1, HatchBrush br2)
    {
      if (br1 == br2)
        return true;

      if (br1 == null || br2 == null)
        return false;

      return 
        ColorContainer.Equals(br1.BackgroundColor, br2.BackgroundColor) && 
        ColorContainer.Equals(br1.ForegroundColor, br2.ForegroundColor) && 
        br1.HatchStyle == br2.HatchStyle;
    }

    /// <summary>
    /// Compare linear gradient brushes.
    /// </summary>
    /// <param name="br1">brush 1</param>
    /// <param name="br2">brush 2</param>
    /// <returns></returns>
    public static bool EqualsGradient(LinearGradientBrush br1, LinearGradientBrush br2)
    {
      if (br1 == br2)
        return true;

      if (br1 == null || br2 == null)
        return false;

      if (br1.WrapMode != br2.WrapMode)
        return false;

      if (br1.GammaCorrection != br2.GammaCorrection)
        return false;

      if (! br1.Rectangle.Equals(br2.Rectangle))
        return false;

      // Only the start and end colours are compared. The blend and other settings are not part of
      // the equality.
      Color[] bc1 = br1.LinearColors;
      Color[] bc2 = br2.LinearColors;
      if (! ColorContainer.Equals(bc1[0], bc2[0]))
        return false;
      if (! ColorContainer.Equals(bc1[1], bc2[1]))
        return false;

      return br1.Transform.Equals(br2.Transform);
    }
    // -----------------------------------------------]


    
    private static IColorService _colors;
    private static IImageService _images;

    private static BrushContainer _instance = null;
    public static IBrushService Instance
    {
      get
      {
        // The constructor stores itself in _instance, so the object created here becomes the
        // returned instance.
        lock (typeof(BrushContainer))
        {
          if (_instance == null)
            new BrushContainer();
          return _instance;
        }
      }
    }

    /// <summary>
    /// The standard Brush container Ctor
    /// </summary>
    private BrushContainer() : base()
    {
      // When an instance already exists, the new object stays uninitialized and is never the one
      // used.
      if (_instance == null)  // prevent more than 1 instance
      {
        _instance = this;

        _colors = ColorContainer.Instance;
        _images = ImageContainer .Instance;

        // Init may read the stored profile or build the defaults, so _colors and _images must be
        // set before it.
        Init();
      }
    }


    /// <summary>
    /// Get a solid brush by its index
    /// </summary>
    public Brush this[int index]
    {
      get { return Get(_colors.GetByIndex(index)); }
      // Assigning to an index stores the brush under the colour name for that index. A null value
      // removes that name.
      set { Set(_colors.GetByIndex(index), value);  }
    }

    /// <summary>
    /// Get a brush by its name
    /// </summary>
    public Brush this[string name]
    {
      get { return Get(name);   }
      set { Set(name, value);   }
    }
      

    
    /// <summary>
    /// Get the number of indexed colors
    /// </summary>
    public int IndexCount 
    { 
      get { return _colors.IndexCount; } 
    }      
                

    // --[ short standard Brush accessor variants ]-----------

    // special brushes
    /// <summary>
    /// An empty Brush
    /// </summary>
    [TypeConverter(typeof(BrushConverterStd))]
    public Brush Empty  
    { 
      get { return Get("Empty"); }  
    }

    /// <summary>
    /// A "Hill" hatch Brush
    /// </summary>
    [TypeConverter(typeof(BrushConverterStd))]
    public Brush Hill
    { 
      get { return Get("Hill"); }  
    }

    /// <summary>
    /// A "Valley" hatch Brush
    /// </summary>
    [TypeConverter(typeof(BrushConverterStd))]
    public Brush Valley  
    { 
      get { return Get("Valley"); }  
    }

    /// <summary>
    /// A "Gradient" Brush
    /// </summary>
    [TypeConverter(typeof(BrushConverterStd))]
    public Brush Gradient
    { 
      get { return Get("Gradient"); }  
    }

    // simple brushes
    /// <summary>
    /// An "Orchid" Brush
    /// </summary>
    [TypeConverter(typeof(BrushConverterStd))]
    public Brush Orchid    
    { 
      // Index 0 of the colour service is expected to be Orchid, and the named colours below follow
      // the same order. Changing the colour service order changes which brush each property
      // returns.
      get { return Get(_colors.GetByIndex( 0)); }   
    }

    /// <summary>
    /// A "White" Brush
    /// </summary>
    [TypeConverter(typeof(BrushConverterStd))]
    public Brush White     
    { 
      get { return this["White"]; }   
    }

    /// <summary>
    /// A "Black"" Brush
    /// </summary>
    [TypeConverter(typeof(BrushConverterStd))]
    public Brush Black     
    { 
      get { return Get(_colors.GetByIndex( 2)); }   
    }

    /// <summary>
    /// A "Red" Brush
    /// </summary>
    [TypeConverter(typeof(BrushConverterStd))]
    public Brush Red       
    { 
      get { return Get(_colors.GetByIndex( 3)); }   
    }

    /// <summary>
    /// A "Green" Brush
    /// </summary>
    [TypeConverter(typeof(BrushConverterStd))]
    public Brush Green     
    { 
      get { return Get(_colors.GetByIndex( 4));  }  
    }

    /// <summary>
    /// A "Blue" Brush
    /// </summary>
    [TypeConverter(typeof(BrushConverterStd))]
    public Brush Blue      
    { 
      get { return Get(_colors.GetByIndex( 5)); }   
    }

    /// <summary>
    /// A "Yellow" Brush
    /// </summary>
    [TypeConverter(typeof(BrushConverterStd))]
    public Brush Yellow    
    { 
      get { return Get(_colors.GetByIndex( 6)); }   
    }

    /// <summary>
    /// An "Orange" Brush
    /// </summary>
    [TypeConverter(typeof(BrushConverterStd))]
    public Brush Orange    
    { 
      get { return Get(_colors.GetByIndex( 7)); }   
    }

    /// <summary>
    /// A "Green yellow" Brush
    /// </summary>
    [TypeConverter(typeof(BrushConverterStd))]
    public Brush GreenYellow
    { 
      get { return Get(_colors.GetByIndex( 8)); }   
    }

    /// <summary>
    /// A "Cyan" Brush
    /// </summary>
    [TypeConverter(typeof(BrushConverterStd))]
    public Brush Cyan
    { 
      get { return Get(_colors.GetByIndex( 9)); }   
    }

    // --------------------- ]




    /// <summary>
    /// Create a default brush profile
    /// </summary>
    protected override void CreateDefaultProfile()
    {
      // color-brushes
      int i;

      // Each Get call adds a missing brush through FromName, so this loop fills the list with one
      // solid brush per named colour.
      foreach (string name in _colors.IndexedColors)
      {
        Get(name);
      }
      
      for (i = 0; i < _colors.IndexCount; i++) // get solid index-colors
      {
        // Digit names are parsed as colour names by _colors.FromName. The results are stored under
        // keys such as "0", which Lookup skips.
        Get((i).ToString());
      }

      // special brushes
      _list.Add("Hill",   
                new HatchBrush(HatchStyle.Vertical,
                               Color.Red, Color.LightPink));

      _list.Add("Valley",   
                new HatchBrush(HatchStyle.Horizontal,
                Color.Blue, Color.LightBlue));

      LinearGradientBrush lgb = new LinearGradientBrush(
        new RectangleF(0, 0, 280, 280),
        Color.DodgerBlue, Color.White,
        LinearGradientMode.Horizontal);

      // With 0.7 the gradient is strongest at 70% of the width and falls off on both sides.
      lgb.SetBlendTriangularShape(0.7f);
      _list.Add("Gradient", lgb);


      // Default ends up as whatever Empty resolves to. If that is null, Set stores nothing.
      Set("Default", Empty);

    }


    /// <summary>
    /// Export the current profile to XML
    /// </summary>
    /// <param name="stream">the output stream</param>
    public override void ExportToXml(Stream stream)
    {
      Data data = new Data();
      data.List   = _list;

      XmlFacade.Format(data, stream);
    }


    /// <summary>
    /// Import a profile from XML
    /// </summary>
    /// <param name="stream">the input stream</param>
    public override void ImportFromXml(Stream stream)
    {
      Data data = (Data) XmlFacade.Parse(stream);
      // The whole list is replaced by the parsed one; the old entries are not merged in.
      _list = data.List;
    }



    /// <summary>
    /// Returns the name associated with a brush.
    /// <para>May return a special name for a hatch or texture brush.</para>
    /// </summary>
    /// <param name="brush"></param>
    /// <returns></returns>
    public string ToName(Brush brush)
    {
      string ret = null;
      if (brush != null)
      {
        // A brush already in the registry, by reference or by equal settings, keeps its registered
        // name.
        DictionaryEntry  entry = Lookup(brush);
        if (! IsEmptyEntry(entry))
        {
          ret = entry.Key as string;
        }

        if (ret == null)
        {
          // create name tags
          SolidBrush solid = brush as SolidBrush;
          if (solid != null)
          {
            ret = _colors.ToName(solid.Color);
          }
        }
        if (ret == null)
        {
          HatchBrush hatch = brush as HatchBrush;
          if (hatch != null)
          {
            // For example, "*h:Vertical;Red;LightPink" is built as style, fore, back. FromName
            // reads the second field as back and the third as fore, so the colours can come back
            // swapped.
            ret = "*h:" + hatch.HatchStyle + ";" + 
              _colors.ToName(hatch.ForegroundColor) + ";" + _colors.ToName(hatch.BackgroundColor);
          }
        }
        if (ret == null)
        {
          TextureBrush texture = brush as TextureBrush;
          if (texture != null)
          {
            String image = _images.ToName(texture.Image);
            if (image == null)
              image = "<unknown>";
            // Only element 0 of the transform is written, so the x scale is kept and any other
            // transform is lost.
            ret = "*t:" + image + ";" + texture.WrapMode + ";" + 
              XmlUtil.FromFloat(texture.Transform.Elements[0]);
          }
        }
        if (ret == null)
        {
          LinearGradientBrush gradient = brush as LinearGradientBrush;
          if (gradient != null)
          {
            RectangleF bounds = gradient.Rectangle;
            string startColorName = _colors.ToName(gradient.LinearColors[0]);
            string endColorName   = _colors.ToName(gradient.LinearColors[1]);

            float[] elements = gradient.Transform.Elements;
            // The angle is recovered from the rotation in the matrix. For example, elements
            // (0.707, 0.707) give 45.
            float angle = (float) (System.Math.Atan2(elements[1], elements[0]) * Drareno.Util.Math.RAD2DEG);
            
            ret = "*g:" + 
              XmlUtil.FromFloat(bounds.X) + ";" + 
              XmlUtil.FromFloat(bounds.Y) + ";" + 
              XmlUtil.FromFloat(bounds.Width) + ";" + 
              XmlUtil.FromFloat(bounds.Height) + ";" + 
              startColorName + ";" + 
              endColorName + ";" + 
              gradient.WrapMode + ";" + 
              Strings.Format(angle);
          }
        }
        if (ret == null)
        {
          // Brushes of unknown kind get a name from their hash code, such as "*u:0012AB34".
          // FromName cannot rebuild a brush from that name.
          ret = "*u:" + string.Format("{0}",brush.GetHashCode().ToString("X8"));
        }
      }
      else
      {
        ret = "";
      }

      return ret;
    }


    /// <summary>
    /// Returns the brush associated with a name.
    /// <para>Names have to start with an '*' to create a special hatch, texture or gradient brush.</para>
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public Brush FromName(string name)
    {
      Brush ret = null;
      if (StringNotEmpty(name))
      {
        string puts = null;
        // "alias := descriptor" parses the descriptor and stores the result under the alias. The
        // ":=" must not come first, and surrounding spaces are trimmed.
        int    equals = name.IndexOf(":=");
        if (equals > 0)
        {
          puts = name.Substring(0, equals);
          puts = puts.Trim();

          name = name.Substring(equals+2);
          name = name.Trim();
        }

        bool cached = false;
        
        if (_list.Contains(name))
        {
          ret = _list[name] as Brush;
        }
        else
        {
          // Descriptors are a '*', then a kind letter, then one character, usually ':', then the
          // arguments. Only the text from index 3 on is read, so "*h:" or "*hx" both pick the
          // default.
          if (name[0] == '*')
          {
            if (name.Length == 1)
            {
              ret = new SolidBrush(Color.Empty);
              // Defaults for a bare kind are marked cached and are not stored under the descriptor
              // name.
              cached = true;
            }
            else
            {
              char c = name[1];

              if (c == 's')
              {
                if (name.Length > 3)
                {
                  Color col = _colors.FromName(name.Substring(3));
                  // name still starts with '*' here, so it never equals "Empty". An empty colour
                  // then gives null.
                  if (name == "Empty" || !ColorContainer.IsEmpty(col))
                    ret = new SolidBrush(col);
                }
                else
                {
                  ret = new SolidBrush(Color.Empty);
                  cached = true;
                }
              }
              else if (c == 'h')
              {
                if (name.Length > 3)
                {
                  string[]  args = name.Substring(3).Split(';');

                  HatchStyle style = ParseHatchStyle(args[0]);

                  // One argument is only the style, so a warning is logged and null returned.
                  if (args.Length > 1)
                  {
                    Color back = _colors.FromName(args[1]);
                    if (args.Length > 2)
                    {
                      Color fore = _colors.FromName(args[2]);
                      ret = new HatchBrush(style, back, fore);
                    }
                    else
                    {
                      ret = new HatchBrush(style, back);
                    }
                  }
                  else
                  {
                    Logger.LogWarning(this, "FromName", "Unable to define HatchBrush - not enough arguments ('*h:' %hatchStyle ';' %foreColor [';' %backColor]).");
                  }
                }
                else
                {
                  ret = new HatchBrush(HatchStyle.BackwardDiagonal, Color.White);
                  cached = true;
                }
              }
              else if (c == 't')
              {
                if (name.Length > 3)
                {
                  string[] args = name.Substring(3).Split(';');

                  Image image= _images.Get(args[0]);
                  if (image != null)
                  {
                    WrapMode wrap = ParseWrapMode( (args.Length > 1) ? (args[1]) : null);

                    RectangleF bounds = new RectangleF(0, 0, image.Width, image.Height);
                    TextureBrush brush = new TextureBrush(image, wrap, bounds);

                    // With no scale argument the texture is drawn at one tenth of its size.
                    float scale = 0.1f;
                    if (args.Length > 2)
                    {
                      scale = Strings.ParseFloat(args[2]);
                    }

                    brush.ScaleTransform(scale, scale);

                    ret = brush;
                  }
                  else
                  {
                    Logger.LogWarning(this, "FromName", "Unable to define TextureBrush - TextureImage not found: '" + args[0] + "'");
                  }
                }
                else
                {
                  ret = new TextureBrush(_images.Default);
                  cached = true;
                }
              }
              else if (c == 'g')
              {
                if (name.Length > 3)
                {
                  string[]  args = name.Substring(3).Split(';');

                  // At least six fields are needed: x, y, w, h, col1 and col2. Wrap and angle are
                  // optional.
                  if (args.Length > 5)
                  {
                    float x = Strings.ParseFloat(args[0]);
                    float y = Strings.ParseFloat(args[1]);
                    float w = Strings.ParseFloat(args[2]);
                    float h = Strings.ParseFloat(args[3]);
                    RectangleF bounds = new RectangleF(x, y, w, h);

                    Color col1 = _colors.FromName(args[4]);
                    Color col2 = _colors.FromName(args[5]);

                    WrapMode wrap = ParseWrapMode( (args.Length > 6) ? (args[6]) : null);
                    float angle = (args.Length > 7) ? Strings.ParseFloat(args[7]) : 0;

                    LinearGradientBrush brush = new LinearGradientBrush(bounds, col1, col2, angle);
                    // Clamp is skipped because LinearGradientBrush does not accept it as a
                    // WrapMode.
                    if (wrap != WrapMode.Clamp)
                    {
                      brush.WrapMode = wrap;
                    }

                    ret = brush;
                  }
                  else
                  {
                    Logger.LogWarning(this, "FromName", "Unable to define LinearGradientBrush - not enough arguments ('*g:' %x ';' %y ';' %w ';' %h ';' %col1 ';' %col2 [';' %wrap [';' %angle]]).");
                  }
                }
                else
                {
                  LinearGradientBrush brush = new LinearGradientBrush(
                    new RectangleF(0, 0, 100, 100),
                    Color.Blue, Color.White,
                    angle:0
                    );
                  ret = brush;
                  cached = true;
                }
              }
              else if (c == 'u')
              {
                // Hash-based names from ToName cannot be rebuilt. Other unknown kind letters
                // return null without a warning.
                Logger.LogWarning(this, "FromName", "Unable to parse '" + name + "'");
              }
            }

          }
          else
          {
            Color col = _colors.FromName(name);
            // Plain names resolve as colours. The name "Empty" is let through so that an empty
            // colour still gives a brush.
            if (name == "Empty" || !ColorContainer.IsEmpty(col))
              ret = new SolidBrush(col);
          }
        
        }
       
        if (StringNotEmpty(puts))
        {
          // With an alias, the result is stored under the alias even if it is null. Set with null
          // removes the alias entry.
          Set(puts, ret);
        }
        else if (ret != null && StringNotEmpty(name) && !cached)
        {
          // Parsed brushes are stored under the text that produced them, so the next Get with that
          // text finds them without parsing again.
          Set(name, ret);
        }

      }
      return ret;
    }


    /// <summary>
    /// Get a brush by name/value
    /// </summary>
    /// <param name="val">name or brush</param>
    /// <returns></returns>
    public override Object GetValue(Object val)
    {
      // Only string keys work here. Any other value gives null.
      return Get(val as string);
    }


    /// <summary>
    /// Returns the instance of the given brush, or adds it if not found.
    /// </summary>
    /// <param name="brush"></param>
    /// <returns></returns>
    public Brush Get(Brush brush)
    {
      if (brush != null)
      {
        DictionaryEntry entry = Lookup(brush);
        if (! IsEmptyEntry(entry))
        {
          return entry.Value as Brush;
        }  
        // New brushes are registered under their generated name, so later ToName and Lookup calls
        // find them.
        Set(ToName(brush), brush);
      }
      return brush;
    }

    /// <summary>
    /// Searches by reference first and then by settings, so an identical object wins over an equal
    /// one. Index keys are skipped, so they never become a brush's name. Returns EmptyEntry when
    /// nothing matches.
    /// </summary>
    private DictionaryEntry Lookup(Brush brush)
    {
      foreach (DictionaryEntry entry in _list)
      {
        string  key    = (string) entry.Key;
        Brush  ob      = (Brush ) entry.Value;
        if (!IsIndex(key) && (brush == ob))
        {
          return entry;
        }
      }
      
      foreach (DictionaryEntry entry in _list)
      {
        string  key    = (string) entry.Key;
        Brush   ob     = (Brush ) entry.Value;
        if (! IsIndex(key) && Equals(brush, ob)) 
        {
          return entry;
        }
      }
      
      return EmptyEntry;
    }

    /// <summary>
    /// Returns the Brush associated with the name.
    /// <para>Names may denote a special hatch (*h:xxx), texture (*t:xxx) or gradient (*g:xxx) brush.</para>
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public Brush Get(string name) 
    {
      Brush ret = null;
      if (StringNotEmpty(name))
      {
        // A key stored with a null value cannot happen here, because Set skips null brushes. Null
        // therefore always means the name is not stored yet.
        object v = _list[name];
        if (v != null)
        {
          ret = v as Brush;
        }      
        else
        {
          ret = FromName(name);
        }
      }

      return ret;
    }
          
    /// <summary>
    /// Returns the solid brush with the specified color index.
    /// </summary>
    /// <param name="index">solid brush index</param>
    public Brush Get(int index) 
    {
      return Get(_colors.GetByIndex(index));
    }


    /// <summary>
    /// Define a solid Brush
    /// </summary>
    /// <param name="name">brush name</param>
    /// <param name="color">brush color</param>
    public void SetSolid(string name, string color)
    {
      if (name == null)
        return;
      if (color == null || color.Length < 1)
      {
        color = name;
      }
      Set(name, new SolidBrush(_colors.Get(color)));
    }

    /// <summary>
    /// Define a Hatch Brush
    /// </summary>
    /// <param name="name">brush name</param>
    /// <param name="style">hatch style</param>
    /// <param name="fore">foreground color</param>
    /// <param name="back">background color</param>
    public void SetHatch(string name, string style, string fore, string back)
    {
      if (name == null)
        return;
      
      // The default style depends on the name, matching the Hill and Valley defaults.
      HatchStyle hatchStyle  = (name == "Hill") ? (HatchStyle.Vertical) : (HatchStyle.Horizontal);
      if (style != null && style.Length > 0)
      {
        try 
        {
          // Unlike ParseHatchStyle, this parse is case-sensitive.
          hatchStyle = (HatchStyle) Enum.Parse(typeof(HatchStyle), style);
        }
        catch (ArgumentException)
        {
        }
      }
      
      Color foreColor = _colors.Get(fore);
      if (back != null)
      {
        Color backColor = _colors.Get(back);
        Set(name, new HatchBrush(hatchStyle, foreColor, backColor));
      }
      else
      {
        Set(name, new HatchBrush(hatchStyle, foreColor));
      }
    }

    /// <summary>
    /// Define a Gradient Brush
    /// </summary>
    /// <param name="name">brush name</param>
    /// <param name="bounds">size and location of gradient area</param>
    /// <param name="start">start color</param>
    /// <param name="end">end color</param>
    /// <param name="angle">angle in degrees ccw the gradient is offset</param>
    /// <param name="wrap">wrap mode</param>
    public void SetGradient(string name, RectangleF bounds, string start, string end, float angle, string wrap)
    {
      if (name == null)
        return;

      Color startColor  =  _colors.Get(start);
      Color endColor    =  _colors.Get(end);
      WrapMode wrapMode = ParseWrapMode(wrap);
      
      // The angle is negated, so a positive value turns counter-clockwise, as the parameter text
      // says.
      LinearGradientBrush brush = new LinearGradientBrush(bounds, startColor, endColor, -angle);
      if (wrapMode != WrapMode.Clamp)
      {
        brush.WrapMode = wrapMode;
      }
      
      Set(name, brush);
    }

    /// <summary>
    /// Define a Texture Brush
    /// </summary>
    /// <param name="name">brush name</param>
    /// <param name="texture">texture image name</param>
    /// <param name="scale">texture scale</param>
    /// <param name="wrap">wrap mode</param>
    public void SetTexture(string name, string texture, float scale, string wrap)
    {
      if (name == null)
        return;

      Image   image    = _images.Get(texture);
      // An unknown texture name leaves the registry unchanged.
      if (image != null)
      {
        WrapMode  wrapMode = ParseWrapMode(wrap);

        // define texture transformation
        TextureBrush    brush  = new TextureBrush(image, wrapMode);
        brush.ScaleTransform(scale, scale);
        Set(name, brush);
      }  
    }    



    /// <summary>
    /// Add a named Brush
    /// </summary>
    /// <param name="name">name</param>
    /// <param name="brush">brush</param>
    public void Set(string name, Brush brush)
    {
      if (StringNotEmpty(name))
      {
        // Remove before Add, because SortedList.Add throws on a duplicate key. Passing a null
        // brush therefore deletes the name.
        if (_list.Contains(name))
        {
          _list.Remove(name);
        }

        if (brush != null)
          _list.Add(name, brush);
      }
    }


    public override string ToString() 
    {
      return "[BrushContainer] " + base.ToString();
    } 
  }
}
