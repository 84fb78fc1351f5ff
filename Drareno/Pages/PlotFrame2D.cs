/*
 * Abstract base of two-dimensional plot frames. Every constructor calls Init, which takes the
 * PlotArea from the subclass's CreateArea and subscribes to its plot collection, so any plot
 * change raises FrameChanged. Plots, plot attributes, section markers and Y scales forward to that
 * area, and their setters copy into the area's own objects. DrawForeground hands drawing to the
 * area with the client size.
 */
namespace Drareno.Pages
{
using MpcMath = System.Math;
using System;
using System.ComponentModel;
using System.Drawing;
using Drareno.Drawing;
using Drareno.Util;
using Drareno.Drawing.Design;
using Drareno.Collections;
using Drareno.Plotting;
using Drareno.Plotting.Design;

public abstract class PlotFrame2D: PlotFrame, IPlotFrame2D {

   #region construction + initialization

   public PlotFrame2D(): base() { Init(); }

   public PlotFrame2D(string name): base(name) { Init(); }

   public PlotFrame2D(string name, float x, float y, float w, float h, float phi):
           base(name, x, y, w, h, phi) { Init(); }

   public PlotFrame2D(string name, RectF r): base(name, r) { Init(); }

   /// <summary>
   /// Runs inside PlotFrame2D's constructor, so a subclass's CreateArea is called before that
   /// subclass's constructor body has run.
   /// </summary>
   private void Init() // serves constructors
   {
      _area = CreateArea();

      _area.Plots.Changed += new CollectionEvent(OnPlotsChanged);
   }

   #endregion

   protected PlotArea _area;

   protected abstract PlotArea CreateArea();

   public override PlotCollection Plots { get { return _area.Plots; } }

   [TypeConverter(typeof(PlotAttribProxyConverter))]
   public PlotAttribProxy PlotAttribs { get { return _area.PlotAttribs; } }

   public SectionMarkers SectionMarkers {
      get { return _area.SectionMarkers; }
      set { _area.SectionMarkers.Set(value); }
   }

   public PaperScaleAttrib YPScale {
      get { return _area.YPScale; }
      set { _area.YPScale.Set(value); }
   }

   public ScaleAttrib YScale {
      get { return _area.YScale; }
      set { _area.YScale.Set(value); }
   }

   protected override void DrawForeground(Graphics gc, object context)
   {
      // A DrawContext is wrapped in a FrameDrawContext bound to this frame; any other context
      // object is passed through unchanged.
      DrawContext ctx = context as DrawContext;
      if (ctx != null)
         context = new FrameDrawContext(ctx, this);

      _area.Draw(gc, ClientWidth, ClientHeight, context);
   }

   private void OnPlotsChanged(object source, CollectionEventArgs args)
   {
      FireFrameChangedEvent(FrameEventOpCode.FrameChanged, this);
   }
}
}
