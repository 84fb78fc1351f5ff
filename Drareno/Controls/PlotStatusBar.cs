/*
 * Shows the plot view's state in a row of status-bar panels: subject name, printer or grid, scale,
 * pointer X/Y, rotation in the extended layout, and a busy indicator. The constructor builds the
 * panels once, and the extended flag picks which of them are added. After that, the write-only
 * properties and UpdateMousePos each rewrite one or more panel texts. Most setters first check the
 * view's Exiting flag and do nothing once it is set. Panels with a label keep it by cutting their
 * current text after its first colon and appending the new value, so their initial texts must
 * contain a colon.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Drareno.Applic;
using Drareno.Drawing;
using Drareno.Icons;
using Drareno.Util;

namespace Drareno.Controls
{
   public class PlotStatusBar : BorderStatusBar
   {
      private static Icon _onIcon;
      private static Icon _offIcon;
      private static Icon _angleIcon;
      private ServiceView _view;
      private StatusBarPanel infoPanel, printPanel, gridPanel;
      private StatusBarPanel scalePanel, rotPanel, xPanel, yPanel;
      private ApplicationBusyPanel busyPanel;

      
      /// <summary>
      /// Loads the icons once for the type; every status bar shares them, and only the angle icon
      /// is attached to a panel here.
      /// </summary>
      static PlotStatusBar()
      {
         _onIcon = IconLoader.LoadIcon("DblOn.ico");
         _offIcon = IconLoader.LoadIcon("DblOff.ico");
         _angleIcon = IconLoader.LoadIcon("Angle.ico");
      }


      //--------------------
      public PlotStatusBar( ServiceView view, bool extended )
      {
         // The view is consulted only for its Exiting flag, which gates the text updates below.
         _view = view;
         
         this.infoPanel = new EmptyStatusBarPanel();
         this.printPanel = new EmptyStatusBarPanel();
         this.gridPanel = new EmptyStatusBarPanel();
         this.scalePanel = new EmptyStatusBarPanel();
         this.rotPanel = new EmptyStatusBarPanel();
         this.xPanel = new EmptyStatusBarPanel();
         this.yPanel = new EmptyStatusBarPanel();
         // The busy panel is given this status bar when it is created.
         this.busyPanel = new ApplicationBusyPanel(this);

         ((System.ComponentModel.ISupportInitialize)(this.infoPanel)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.printPanel)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.gridPanel)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.scalePanel)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.xPanel)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.yPanel)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.rotPanel)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.busyPanel)).BeginInit();
         // Each panel stays in BeginInit and layout stays suspended until every property is set,
         // so the bar lays out once at ResumeLayout instead of after each assignment.
         this.SuspendLayout();
         // 
         // infoPanel
         // 
         this.infoPanel.Text = " Example Metrology";
         // Spring panels share whatever width the Contents-sized panels leave over.
         this.infoPanel.AutoSize = StatusBarPanelAutoSize.Spring;
         this.infoPanel.Width = 398;
         this.infoPanel.ToolTipText = "Info on Current Page";
         // 
         // printPanel
         //
         this.printPanel.Text = " Printer: ";
         this.printPanel.AutoSize = StatusBarPanelAutoSize.Spring;
         this.printPanel.Width = 100;
         this.printPanel.ToolTipText = "Selected Printer";
         // 
         // gridPanel
         // 
         this.gridPanel.Text = " Grid: -";
         // Contents panels resize to fit their text, so longer grid or scale strings are not cut
         // off.
         this.gridPanel.AutoSize = StatusBarPanelAutoSize.Contents;
         this.gridPanel.Width = 96;
         this.gridPanel.ToolTipText = "Grid Size and Unit";
         // 
         // scalePanel
         // 
         this.scalePanel.Text = " Scale: 100%";
         this.scalePanel.AutoSize = StatusBarPanelAutoSize.Contents;
         this.scalePanel.Width = 96;
         this.scalePanel.ToolTipText = "Scale Factor";
         // 
         // xPanel
         // 
         this.xPanel.Text = " X: 0.00";
         this.xPanel.Alignment = HorizontalAlignment.Center;
         this.xPanel.AutoSize = StatusBarPanelAutoSize.Contents;
         this.xPanel.Width = 30;
         this.xPanel.ToolTipText = "X Position";
         // 
         // yPanel
         // 
         this.yPanel.Text = " Y: 0.00";
         this.yPanel.Alignment = HorizontalAlignment.Center;
         this.yPanel.AutoSize = StatusBarPanelAutoSize.Contents;
         this.yPanel.Width = 30;
         this.yPanel.ToolTipText = "Y Position";
         // 
         // rotPanel
         // 
         this.rotPanel.Text = "0°";
         this.rotPanel.Alignment = HorizontalAlignment.Center;
         this.rotPanel.AutoSize = StatusBarPanelAutoSize.Contents;
         this.rotPanel.Width = 30;
         this.rotPanel.ToolTipText = "Rotation Angle";
         this.rotPanel.Icon = _angleIcon;
         // 
         // busyPanel
         // 
         this.busyPanel.ToolTipText = "Busy";
         // 
         // statusBar
         // 
         this.Location = new System.Drawing.Point(0, 681);
         this.Name = "statusBar";
         // Panel order is info, then printer (extended) or grid (otherwise), scale, X, Y, rotation
         // only when extended, and busy last; a setter for a panel not in this layout changes only
         // a panel that is never shown.
         this.Panels.Add(this.infoPanel);
         if (extended)
         {
            this.Panels.Add(this.printPanel);
         }
         else
         {
            this.Panels.Add(this.gridPanel);
         }
         this.Panels.Add(this.scalePanel);
         this.Panels.Add(this.xPanel);
         this.Panels.Add(this.yPanel);
         if (extended)
         {
            this.Panels.Add(this.rotPanel);
         }
         this.Panels.Add(this.busyPanel);
         this.ShowPanels = true;
         this.Size = new System.Drawing.Size(592, 22);
         ((System.ComponentModel.ISupportInitialize)(this.infoPanel)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.printPanel)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.gridPanel)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.scalePanel)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.xPanel)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.yPanel)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.rotPanel)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.busyPanel)).EndInit();
         this.ResumeLayout(false);
      }

     
      //-----------------
      public string PrinterName { set { if (!_view.Exiting) printPanel.Text = GetPrefix(printPanel.Text) + value; } }
      /// <summary>
      /// Shows the factor as a percentage, with precision 1 below 100% and 0 from 100% up: 0.456
      /// gives val 45.6 at precision 1, and 1.5 gives 150 at precision 0.
      /// </summary>
      public double ScaleFactor { set { if (!_view.Exiting) { double val = (100.0 * value); int prec = (val >= 100.0) ? 0: 1; string s = Strings.Format(val, prec); scalePanel.Text = GetPrefix(scalePanel.Text) + s + "%"; } } }
      /// <summary>
      /// Rounds to whole degrees, where Math.Round takes halves to the even number (2.5 becomes 2),
      /// and appends a literal degree sign; this panel has no colon label, so its whole text is
      /// replaced.
      /// </summary>
      public double Rotation { set { if (!_view.Exiting) { int angle = (int) System.Math.Round(value); rotPanel.Text = angle.ToString("0°"); } } }
      /// <summary>
      /// Shows "-" when there is no grid info, when the size is zero or negative, or when neither
      /// positions nor sizes are aligned; otherwise it shows the grid info's own text.
      /// </summary>
      public GridInfo GridInfo { set { if (!_view.Exiting) { if (value == null || value.GridSize <= 0.0f || (!value.AlignPositions && !value.AlignSizes))
                                                            gridPanel.Text = GetPrefix(gridPanel.Text) + "-"; else  gridPanel.Text = GetPrefix(gridPanel.Text)  + value.ToString(); } } }

      /// <summary>
      /// Copies every value of the subject into the panels; an auto-scaling subject shows "Auto"
      /// instead of a percentage.
      /// </summary>
      public IPlotStatusBarSubject Subject
      {
         set
         {
            // Null subjects and an exiting view both take the reset branch. While exiting, the
            // guarded ScaleFactor, Rotation and UpdateMousePos calls do nothing there, but the
            // grid and info texts are still reset.
            if (!_view.Exiting && value != null)
            {
               if (!value.AutoScale) ScaleFactor = value.ScaleFactor;
               else scalePanel.Text = GetPrefix(scalePanel.Text) + "Auto";
               Rotation = value.Rotation;
               GridInfo = value.GridInfo;

               // The leading space matches the padding of the default info text.
               this.infoPanel.Text = " " + value.SubjectName;
            }
            else
            {
               // Resets to 100% scale, 0°, no grid, the default title and the pointer at the
               // origin.
               this.ScaleFactor = 1.0;
               this.Rotation = 0.0;
               this.gridPanel.Text = GetPrefix(gridPanel.Text) + "-";
               this.infoPanel.Text = " Example Metrology";
               this.UpdateMousePos( 0.0, 0.0, false );
            }
         }
      }

      /// <summary>
      /// Reads and writes the busy panel's status directly, with no Exiting check.
      /// </summary>
      public bool Busy
      {
         get { return busyPanel.Status; }
         set { busyPanel.Status = value; }
      }

      //------------------
      public void UpdateMousePos( double x, double y, bool blocking )
      {
         if (!_view.Exiting)
         {
            xPanel.Text = FormatXy( x, 'X', blocking );
            yPanel.Text = FormatXy( y, 'Y', blocking );
         }
      }
      /// <summary>
      /// Turns 3.14159 into " X: 3.14", or "ΔX: 3.14" when blocking, because the Greek capital
      /// delta replaces the leading space; the invariant culture keeps a dot as the decimal
      /// separator whatever the user's locale.
      /// </summary>
      private string FormatXy( double val, char axis, bool blocking )
      {
         string prefix = blocking ? "\u0394" : " ";
         return prefix + axis + ": " + val.ToString("0.00", CultureInfo.InvariantCulture);
      }

      //---------------
      private string GetPrefix( string s )
      {
         // Keeps the text up to and including the first colon and adds one space, so " Scale:
         // 100%" yields " Scale: ". Without a colon, IndexOf returns -1 and the result is a single
         // space.
         return s.Substring( 0, s.IndexOf(':')+1 ) + " ";
      }

   }
}
