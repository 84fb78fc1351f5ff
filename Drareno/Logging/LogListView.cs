/*
 * Shows log messages in a details-mode list with seven columns and a small image list of level
 * icons. LogListPage fills the items and calls UpdateSize after each rebuild or append, so the
 * column widths follow the LogMenu switches for time stamp, thread, assembly and namespace.
 */
namespace Drareno.Logging
{
  using System;
  using System.Drawing;
  using System.Windows.Forms;
  using Drareno.Icons;
  using Drareno.Services.Log;

  /// <summary>
  /// ListView for log messages.
  /// </summary>
  internal class LogListView:ListView
  {
    ColumnHeader colIcon;
    ColumnHeader colTime;
    ColumnHeader colContext;
    ColumnHeader colAssembly;
    ColumnHeader colNamespace;
    ColumnHeader colSource;
    ColumnHeader colMsg;

    /// <summary>
    /// Constructor
    /// </summary>
    /// 
    public LogListView()
    {
      // Order matters: LogListPage casts an item's ImageIndex to LogLevel and maps 0 to 3 to
      // error, warning, info and debug, so these names must stay in this order. A name that fails
      // to load still takes its slot as a white placeholder crossed in red, which keeps the later
      // indices aligned.
      ImageList imgList= IconLoader.LoadImages(new string[] 
      {
        "Error.ico",
        "Warning.ico",
        "Info.ico",
        "Debug.ico"
      });

      // A blank 16x16 bitmap takes index 4, after the four level icons.
      imgList.Images.Add(new Bitmap(16,16));
      colIcon = new ColumnHeader();
      colTime = new ColumnHeader();
      colContext = new ColumnHeader();
      colAssembly = new ColumnHeader();
      colNamespace = new ColumnHeader();
      colSource = new ColumnHeader();
      colMsg = new ColumnHeader();
      Dock= DockStyle.Fill;
      Name= "listView";
      View= View.Details;
      SmallImageList= imgList;
      FullRowSelect= true;

      colIcon.Text= "Type";
      colIcon.TextAlign= HorizontalAlignment.Center;
      Columns.Add(colIcon);
      colIcon.Width= 80;

      colTime.Text= "Time Stamp";
      colTime.TextAlign= HorizontalAlignment.Left;
      Columns.Add(colTime);
      colTime.Width= 200;

      colContext.Text= "Thread";
      colContext.TextAlign= HorizontalAlignment.Left;
      Columns.Add(colContext);
      colContext.Width= 200;

      colAssembly.Text= "Assembly";
      colAssembly.TextAlign= HorizontalAlignment.Left;
      Columns.Add(colAssembly);
      colAssembly.Width= 200;

      colNamespace.Text= "Namespace";
      colNamespace.TextAlign= HorizontalAlignment.Left;
      Columns.Add(colNamespace);
      colNamespace.Width= 200;

      colSource.Text= "Source";
      colSource.TextAlign= HorizontalAlignment.Left;
      Columns.Add(colSource);
      colSource.Width= 320;

      colMsg.Text= "Message";
      colMsg.TextAlign= HorizontalAlignment.Left;
      Columns.Add(colMsg);
      colMsg.Width= -2;
    }
    
    /// <summary>Update the width of the UI items</summary>
    /// 
    /// <param name="menu">Log menu</param>
    /// 
    internal void UpdateSize(LogMenu menu) 
    {
      // Sizing to content only makes sense once there are rows, so the two branches differ.
      if(Items.Count > 0) 
      {
        // A width of -1 sizes a column to its widest item, and 0 hides a column the menu has
        // switched off.
        colIcon.Width     = -1;
        colTime.Width     = menu.LogTimeStamp  ? -1 : 0;
        colContext.Width  = menu.LogContext    ? -1 : 0;
        colAssembly.Width = menu.LogAssembly   ? -1 : 0;
        colNamespace.Width= menu.LogNamespace  ? -1 : 0;
        colSource.Width   = -1;
      }
      else 
      {
        // With no items, visible columns keep their current width. A column hidden here stays at
        // zero until items arrive and the branch above sizes it again.
        if(!menu.LogTimeStamp)
          colTime.Width = 0;

        if(!menu.LogContext)
          colContext.Width = 0;

        if(!menu.LogAssembly)
          colAssembly.Width = 0;

        if(!menu.LogNamespace)
          colNamespace.Width = 0;
      }

      // A width of -2 sizes the message column to its header, and as the last column it stretches
      // to fill the remaining width.
      colMsg.Width = -2;
    }
  }
}
