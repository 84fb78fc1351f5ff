namespace Drareno.Icons
{
  using System;
  using System.IO;
  using System.Collections;
  using System.Drawing;
  using System.Windows.Forms;
  
  /// <summary>
  /// Loader for bitmaps and icons embedded as a manifest resources.
  /// </summary>
  internal class IconLoader 
  {
    /// <summary>Load an icon resource</summary>
    /// 
    /// <param name="name">Icon name</param>
    /// 
    /// <returns>The loaded icon</returns>
    /// 
    internal static Icon LoadIcon(string name) 
    {
      // Returns null when the resource is absent or cannot be read as an icon; every exception is
      // swallowed here.
      Icon icon = null;
      Type type = typeof(IconLoader);

      try 
      {
        // The resource name is scoped by the namespace of IconLoader, so "Error.ico" resolves to a
        // resource in the Drareno.Icons namespace.
        Stream icoStream= type.Assembly.GetManifestResourceStream(type,name);
        if(icoStream != null)
          icon = new Icon(icoStream);
      }
      catch(Exception)
      {
      }

      return icon;
    }


    /// <summary>Load a bitmap resource</summary>
    /// 
    /// <param name="name">Image name</param>
    /// 
    /// <returns>The loaded image</returns>
    /// 
    internal static Image LoadImage(string name) 
    {
      // Returns null on a missing or unreadable resource, the same way LoadIcon does.
      Image bitmap = null;
      Type type = typeof(IconLoader);

      try 
      {
        Stream icoStream= type.Assembly.GetManifestResourceStream(type,name);
        if(icoStream != null)
          bitmap = new Bitmap(icoStream);
      }
      catch(Exception)
      {
      }

      return bitmap;
    }


    /// <summary>Load bitmaps from the list and add them to the image list</summary>
    /// 
    /// <param name="names">Bitmap names</param>
    /// 
    /// <returns>An image list containing loaded images</returns>
    /// 
    internal static ImageList LoadImages(ICollection names) 
    {
      // The returned list keeps one image per name and in the same order, so image index i always
      // corresponds to names[i].
      ImageList image_list= new ImageList();

      foreach(string name in names)
        LoadImage(name,image_list);

      return image_list;
    }


    /// <summary>
    /// Always adds exactly one image to the list, which keeps indexes aligned with the name order
    /// used by LoadImages.
    /// </summary>
    internal static void LoadImage(string name,ImageList list) 
    {
      Image bitmap= LoadImage(name);
      if(bitmap != null)
        list.Images.Add(bitmap);
      else 
      {
        // The placeholder takes the list's current ImageSize, so it already matches the other
        // entries.
        int x= list.ImageSize.Width;
        int y= list.ImageSize.Height;
        bitmap= new Bitmap(x,y);
        Graphics g= Graphics.FromImage(bitmap);
        g.Clear(Color.White);
        // Two red diagonals across a white square mark a resource that failed to load.
        g.DrawLine(Pens.Red,0,0,x-1,y-1);
        g.DrawLine(Pens.Red,x-1,0,0,y-1);
        list.Images.Add(bitmap);
      }
    }

    /// <summary>Load a bitmap strip resource</summary>
    /// 
    /// <param name="imageName">Image name</param>
    /// <param name="size">Size of the bitmap in pixels</param>
    /// <param name="transpPixel">Transparent pixel co-ords</param>
    /// 
    /// <returns>An image list containing the strip's images</returns>
    /// 
    public static ImageList LoadBitmapStrip(string imageName,
                                            Size size,
                                            Point transpPixel) 
    {
      ImageList imglst = new ImageList();
      imglst.ImageSize = size;
      Type type = typeof(IconLoader);

      try 
      {
        // Unlike LoadImage, this takes a fully qualified resource name built from a fixed prefix.
        Stream bmpStream= type.Assembly.GetManifestResourceStream("Drareno.Icons."+imageName);
        Bitmap bmp = new Bitmap(bmpStream);
        // The colour at transpPixel becomes transparent everywhere in the strip, so the point must
        // lie inside the bitmap or the whole load fails.
        Color  transpColor = bmp.GetPixel(transpPixel.X, transpPixel.Y);
        bmp.MakeTransparent(transpColor);
        // AddStrip splits the bitmap into images of the ImageSize set above; the strip width
        // should be a multiple of size.Width.
        imglst.Images.AddStrip(bmp);
      }
      catch(Exception e)
      {
        // On failure the list is still returned, empty but with the requested ImageSize.
        Console.WriteLine("[IconLoader.LoadBitmapStrip] name="+imageName+"; "+e);
      }

      return imglst;
    }

    private IconLoader() 
    {
    }
  }
}
