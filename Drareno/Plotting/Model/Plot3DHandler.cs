/*
 * Applies layout, styling and data settings to a cylindricity plot frame from flat strings and
 * numbers. Each public method resolves its path with GetFrame and casts the result to
 * CylPlotFrame, returning false when the path does not resolve to one; otherwise it records the
 * alias with UpdateAlias, writes properties under frame.Views or frame.Plots, and returns true.
 * The view setters share one id scheme: 0 addresses the frame as a whole or several views at once,
 * 1 to 4 address the project, main axis, excenter and basis views, and an id a method does not
 * handle is only logged, still returning true. Plots are addressed by their (x, y) position and
 * curves by name within a plot, so AddCylPlot must run before AddCylPlotCurve, SetCylPlotCurveAtt
 * or SetCylPlotSortOrder for the same position, which otherwise return false.
 */
using System;
using System.Drawing;
using System.Collections;

using Drareno.Pages;
using Drareno.Drawing;
using Drareno.Drawing3D;
using Drareno.Services.Plotting;
using Drareno.Plotting3D;
using Drareno.Plotting3D.Cyl;

namespace Drareno.Plotting.Model {

   /// <summary>
   /// Handling of functions specific to 3-dimensional plotting.
   /// </summary>
   public abstract class Plot3DHandler: XmlHandler, IPlot3DHandler {

      // Plot View Attributes

      public bool SetPlotViewBounds(string path, int id, float x, float y, float w, float h) {
         // Logs the call first, so each request is traced even when the frame lookup then fails.
         Debug("SetPlotViewBounds", FormatPath(path) + ", id=" + id
            + ", (" + Format(x) + ";" + Format(y) + ";" + Format(w) + ";" + Format(h) + ")");
         // The 'as' cast yields null both for an unknown path and for a frame of another type, and
         // both cases give false.
         CylPlotFrame frame = GetFrame(path) as CylPlotFrame;
         if(frame != null) {
            UpdateAlias(path, frame);
            // No id 0 exists here: bounds are set only on a single view, while SetPlotViewSpacing
            // does accept 0 for the frame-wide spacing.
            switch(id) {
               case 1:
                  frame.Views.ProjectView.Set(x, y, w, h);
                  break;
               case 2:
                  frame.Views.MainAxisView.Set(x, y, w, h);
                  break;
               case 3:
                  frame.Views.ExcenterView.Set(x, y, w, h);
                  break;
               case 4:
                  frame.Views.BasisView.Set(x, y, w, h);
                  break;
               default:
                  Debug("SetPlotViewBounds", "Invalid View Id: " + id);
                  break;
            }
            // True only reports that the frame was found; an unknown id lands in the default
            // branch and still returns true.
            return true;
         } else {
            return false;
         }
      }

      public bool SetPlotViewSpacing(string path, int id, float l, float r, float t, float b) {
         Debug("SetPlotViewSpacing", FormatPath(path) + ", id=" + id
            + ", (" + Format(l) + ";" + Format(r) + ";" + Format(t) + ";" + Format(b) + ")");
         CylPlotFrame frame = GetFrame(path) as CylPlotFrame;
         if(frame != null) {
            UpdateAlias(path, frame);
            // Id 0 sets the spacing on frame.Views itself, in addition to the four single views 1
            // to 4.
            switch(id) {
               case 0:
                  frame.Views.Spacing.Set(l, r, t, b);
                  break;
               case 1:
                  frame.Views.ProjectView.Spacing.Set(l, r, t, b);
                  break;
               case 2:
                  frame.Views.MainAxisView.Spacing.Set(l, r, t, b);
                  break;
               case 3:
                  frame.Views.ExcenterView.Spacing.Set(l, r, t, b);
                  break;
               case 4:
                  frame.Views.BasisView.Spacing.Set(l, r, t, b);
                  break;
               default:
                  Debug("SetPlotViewSpacing", "Invalid View Id: " + id);
                  break;
            }
            return true;
         } else {
            return false;
         }
      }

      public bool SetPlotViewClip(string path, int id, bool clip) {
         Debug("SetPlotViewClip", FormatPath(path) + ", id=" + id + ", clip=" + clip);
         CylPlotFrame frame = GetFrame(path) as CylPlotFrame;
         if(frame != null) {
            UpdateAlias(path, frame);
            switch(id) {
               case 0:
                  // Frame-wide clipping is stored as a tri-state, so the bool is mapped to True or
                  // False; the single views take the bool directly.
                  frame.Views.Clip = clip ? CylPlotViews.TriState.True : CylPlotViews.TriState.False;
                  break;
               case 1:
                  frame.Views.ProjectView.Clip = clip;
                  break;
               case 2:
                  frame.Views.MainAxisView.Clip = clip;
                  break;
               case 3:
                  frame.Views.ExcenterView.Clip = clip;
                  break;
               case 4:
                  frame.Views.BasisView.Clip = clip;
                  break;
               default:
                  Debug("SetPlotViewClip", "Invalid View Id: " + id);
                  break;
            }
            return true;
         } else {
            return false;
         }
      }

      public bool SetPlotViewBorder(string path, int id, string pen, BorderStyle style, float radius) {
         Debug("SetPlotViewBorder", FormatPath(path) + ", id=" + id
            + ", pen=" + pen + ", style=" + style + ", rad=" + Format(radius));
         CylPlotFrame frame = GetFrame(path) as CylPlotFrame;
         if(frame != null) {
            UpdateAlias(path, frame);
            // The pen is resolved once before the switch, so it is resolved even when the id turns
            // out to be invalid; pen, border style and radius are then written as one group to the
            // chosen target.
            Pen penObj = GetPen(pen);
            switch(id) {
               case 0:
                  frame.Views.Pen = penObj;
                  frame.Views.BorderStyle = style;
                  frame.Views.BorderRadius = radius;
                  break;
               case 1:
                  frame.Views.ProjectView.Pen = penObj;
                  frame.Views.ProjectView.BorderStyle = style;
                  frame.Views.ProjectView.BorderRadius = radius;
                  break;
               case 2:
                  frame.Views.MainAxisView.Pen = penObj;
                  frame.Views.MainAxisView.BorderStyle = style;
                  frame.Views.MainAxisView.BorderRadius = radius;
                  break;
               case 3:
                  frame.Views.ExcenterView.Pen = penObj;
                  frame.Views.ExcenterView.BorderStyle = style;
                  frame.Views.ExcenterView.BorderRadius = radius;
                  break;
               case 4:
                  frame.Views.BasisView.Pen = penObj;
                  frame.Views.BasisView.BorderStyle = style;
                  frame.Views.BasisView.BorderRadius = radius;
                  break;
               default:
                  Debug("SetPlotViewBorder", "Invalid View Id: " + id);
                  break;
            }
            return true;
         } else {
            return false;
         }
      }

      // Cylindricity Plot Frame Attribs

      public bool SetCylPlotFldAutoLayout(string path, float lColW, float rColW, float tRowH, string hAln, string vAln) {
         // Turns on automatic view layout: the two alignment strings are parsed with lenient
         // fallbacks, then column widths, row height and alignments are written and Enabled is
         // set.
         Debug("SetCylPlotFldAutoLayout", FormatPath(path) + ", lcw=" + Format(lColW) + ", rcw=" + Format(rColW) + ", trh=" + Format(tRowH)
            + ", hAln= " + hAln + ", vAln=" + vAln);
         CylPlotFrame frame = GetFrame(path) as CylPlotFrame;
         if(frame != null) {
            // Default when hAln can be matched neither as an enum name nor as a short code.
            CylHorAlign horAlign = CylHorAlign.ProAxisExc;
            try {
               // Enum.Parse ignores case here and also accepts numeric strings; any exception it
               // throws sends control to the short-code fallback below.
               horAlign = (CylHorAlign)Enum.Parse(typeof(CylHorAlign), hAln, true);
            } catch(Exception) {
               // Fallback: hAln is looked up as a three-letter code in a string of six codes
               // spaced four characters apart, so a code at position p has index p / 4. For
               // example "ape" is found at 8, giving index 2, and "EAP" lowercases to "eap" at 20,
               // giving 5.
               int pos = "pae pea ape aep epa eap".IndexOf(hAln.ToLower());
               // IndexOf returns the first match, so a prefix such as "p" matches at 0 and gives
               // index 0, an empty string also gives 0, and a match that starts inside a code (for
               // example "ea" at 5) fails the modulo test and is logged.
               if(pos >= 0 && pos % 4 == 0) {
                  // The index is cast straight to the enum, so it maps to the enum's numeric
                  // values 0 to 5 in the order of the code string.
                  horAlign = (CylHorAlign)(pos / 4);
               } else {
                  Debug("SetCylPlotFldAutoLayout", "Ignore unknown HorAlign: " + hAln);
               }
            }
            // Default vertical order; it is kept when vAln is empty or starts with 'p'.
            CylVertAlign vertAlign = CylVertAlign.ProBas;
            try {
               vertAlign = (CylVertAlign)Enum.Parse(typeof(CylVertAlign), vAln, true);
            } catch(Exception) {
               // Fallback when vAln is not an enum name: only the first letter counts, so "b" or
               // "Basis" both select BasProj.
               if(vAln.Length > 0 && Char.ToLower(vAln[0]) == 'b') {
                  vertAlign = CylVertAlign.BasProj;
               } else if(vAln.Length > 0 && Char.ToLower(vAln[0]) != 'p') {
                  Debug("SetCylPlotFldAutoLayout", "Ignore unknown VertAlign: " + vAln);
               }
            }
            frame.Views.AutoLayout.HorAlign = horAlign;
            frame.Views.AutoLayout.VertAlign = vertAlign;
            frame.Views.AutoLayout.LeftColumnWidth = lColW;
            frame.Views.AutoLayout.RightColumnWidth = rColW;
            frame.Views.AutoLayout.TopRowHeight = tRowH;
            // Enabled is set last, after all layout values are in place; unlike the other setters,
            // the alias is updated only after these writes.
            frame.Views.AutoLayout.Enabled = true;
            UpdateAlias(path, frame);
            return true;
         } else {
            return false;
         }
      }

      public bool SetCylPlotFldProjection(string path, float[] project) {
         // The array must hold at least six values: three rotations followed by three scales;
         // anything beyond index 5 is not read.
         if(project == null || project.Length < 6) {
            Debug("SetCylPlotFldProjection", "Invalid Projection Array!");
            return false;
         }
         Debug("SetCylPlotFldProjection", FormatPath(path) + ", proj=("
            + Format(project[0]) + ";" + Format(project[1]) + ";" + Format(project[2]) + ";"
            + Format(project[3]) + ";" + Format(project[4]) + ";" + Format(project[5]) + ")");
         CylPlotFrame frame = GetFrame(path) as CylPlotFrame;
         if(frame != null) {
            // The projection object is taken from the frame before locking, so the lock below is
            // on that object itself.
            IParallelProjection projection = frame.Views.Projection;
            UpdateAlias(path, frame);
            // Holding the projection's monitor keeps the six writes together with respect to any
            // other code that locks the same object, so a reader under that lock sees all old or
            // all new values.
            lock(projection) {
               projection.RotateX = project[0];
               projection.RotateY = project[1];
               projection.RotateZ = project[2];
               projection.ScaleX = project[3];
               projection.ScaleY = project[4];
               projection.ScaleZ = project[5];
            }
            return true;
         } else {
            return false;
         }
      }

      // Attributes that are applicable for all cylindricity plot views.

      public bool SetCylPlotViewBar(string path, int id, float x, float y, float val, string pen, float tickLen) {
         Debug("SetCylPlotViewBar", FormatPath(path) + ", id=" + id + ", x=" + Format(x) + ", y=" + Format(y)
            + ", val=" + Format(val) + ", pen= " + pen + ", tickLen=" + Format(tickLen));
         CylPlotFrame frame = GetFrame(path) as CylPlotFrame;
         if(frame != null) {
            UpdateAlias(path, frame);
            Pen penObj = GetPen(pen);
            // One bar value is built from pen, position, value and tick length and is given to
            // every view the id selects.
            BarAttrib bar = new BarAttrib(penObj, x, y, val, tickLen);
            // The main axis view takes only the tick length from these arguments; id 0 sets the
            // bar on the project and excenter views and the tick length on the main axis view, and
            // id 4 is not handled.
            switch(id) {
               case 0:
                  frame.Views.ProjectView.Bar = bar;
                  frame.Views.MainAxisView.TickLength = tickLen;
                  frame.Views.ExcenterView.Bar = bar;
                  break;
               case 1:
                  frame.Views.ProjectView.Bar = bar;
                  break;
               case 2:
                  frame.Views.MainAxisView.TickLength = tickLen;
                  break;
               case 3:
                  frame.Views.ExcenterView.Bar = bar;
                  break;
               default:
                  Debug("SetCylPlotViewBar", "Invalid View Id: " + id);
                  break;
            }
            return true;
         } else {
            return false;
         }
      }

      public bool SetCylPlotViewFactor(string path, int id, float factor) {
         Debug("SetCylPlotViewFactor", FormatPath(path) + ", id=" + id + ", factor=" + Format(factor));
         CylPlotFrame frame = GetFrame(path) as CylPlotFrame;
         if(frame != null) {
            UpdateAlias(path, frame);
            switch(id) {
               case 0:
                  // The chained assignment gives all three views the same factor; the basis view
                  // has no unit and id 4 is not handled.
                  frame.Views.ProjectView.Unit.Factor = frame.Views.MainAxisView.Unit.Factor = frame.Views.ExcenterView.Unit.Factor = factor;
                  break;
               case 1:
                  frame.Views.ProjectView.Unit.Factor = factor;
                  break;
               case 2:
                  frame.Views.MainAxisView.Unit.Factor = factor;
                  break;
               case 3:
                  frame.Views.ExcenterView.Unit.Factor = factor;
                  break;
               default:
                  Debug("SetCylPlotViewFactor", "Invalid View Id: " + id);
                  break;
            }
            return true;
         } else {
            return false;
         }
      }

      public bool SetCylPlotViewUnit(string path, int id, float x, float y, string label, int style, int fractDigits) {
         // Any int is folded into 0..3: the sign is dropped and the remainder by 4 is taken, e.g.
         // style -5 gives 5 % 4 = 1. Math.Abs throws OverflowException for int.MinValue.
         NumberStyle styleEx = (NumberStyle)(Math.Abs(style) % 4);
         Debug("SetCylPlotViewUnit", FormatPath(path) + ", id=" + id + ", x=" + Format(x) + ", y=" + Format(y)
            + ", lab=" + label + ", style= " + styleEx + "(" + style + "), fdig=" + fractDigits);
         CylPlotFrame frame = GetFrame(path) as CylPlotFrame;
         if(frame != null) {
            UpdateAlias(path, frame);
            switch(id) {
               case 0:
                  // Id 0 copies label, position, number style and fraction digits to the project,
                  // main axis and excenter views alike.
                  frame.Views.ProjectView.Unit.Label = frame.Views.MainAxisView.Unit.Label =
                     frame.Views.ExcenterView.Unit.Label = label;
                  frame.Views.ProjectView.Unit.X = frame.Views.MainAxisView.Unit.X =
                     frame.Views.ExcenterView.Unit.X = x;
                  frame.Views.ProjectView.Unit.Y = frame.Views.MainAxisView.Unit.Y =
                     frame.Views.ExcenterView.Unit.Y = y;
                  frame.Views.ProjectView.Unit.Style = frame.Views.MainAxisView.Unit.Style =
                     frame.Views.ExcenterView.Unit.Style = styleEx;
                  frame.Views.ProjectView.Unit.FractDigits = frame.Views.MainAxisView.Unit.FractDigits =
                     frame.Views.ExcenterView.Unit.FractDigits = fractDigits;
                  break;
               case 1:
                  frame.Views.ProjectView.Unit.Label = label;
                  frame.Views.ProjectView.Unit.X = x;
                  frame.Views.ProjectView.Unit.Y = y;
                  frame.Views.ProjectView.Unit.Style = styleEx;
                  frame.Views.ProjectView.Unit.FractDigits = fractDigits;
                  break;
               case 2:
                  frame.Views.MainAxisView.Unit.Label = label;
                  frame.Views.MainAxisView.Unit.X = x;
                  frame.Views.MainAxisView.Unit.Y = y;
                  frame.Views.MainAxisView.Unit.Style = styleEx;
                  frame.Views.MainAxisView.Unit.FractDigits = fractDigits;
                  break;
               case 3:
                  frame.Views.ExcenterView.Unit.Label = label;
                  frame.Views.ExcenterView.Unit.X = x;
                  frame.Views.ExcenterView.Unit.Y = y;
                  frame.Views.ExcenterView.Unit.Style = styleEx;
                  frame.Views.ExcenterView.Unit.FractDigits = fractDigits;
                  break;
               default:
                  Debug("SetCylPlotViewBar", "Invalid View Id: " + id);
                  break;
            }
            return true;
         } else {
            return false;
         }
      }

      public bool SetCylPlotViewTextAtt(string path, int id, string font, float fsz, string col, string style) {
         Debug("SetCylPlotViewTextAtt", FormatPath(path) + ", id=" + id + ", font=" + font
            + " (" + Format(fsz) + "), col=" + col + ", style=" + style);
         CylPlotFrame frame = GetFrame(path) as CylPlotFrame;
         if(frame != null) {
            UpdateAlias(path, frame);
            // Font, color and text style are resolved once before the switch and assigned as a
            // group; id 0 sets the frame-wide text attributes on frame.Views.
            Font fontObj = GetFont(font, fsz);
            Color colObj = GetColor(col);
            Drareno.Drawing.TextStyle styleObj = TextAttrib.ParseTextStyle(style);
            switch(id) {
               case 0:
                  frame.Views.Font = fontObj;
                  frame.Views.TextColor = colObj;
                  frame.Views.TextStyle = styleObj;
                  break;
               case 1:
                  frame.Views.ProjectView.Font = fontObj;
                  frame.Views.ProjectView.TextColor = colObj;
                  frame.Views.ProjectView.TextStyle = styleObj;
                  break;
               case 2:
                  frame.Views.MainAxisView.Font = fontObj;
                  frame.Views.MainAxisView.TextColor = colObj;
                  frame.Views.MainAxisView.TextStyle = styleObj;
                  break;
               case 3:
                  frame.Views.ExcenterView.Font = fontObj;
                  frame.Views.ExcenterView.TextColor = colObj;
                  frame.Views.ExcenterView.TextStyle = styleObj;
                  break;
               case 4:
                  frame.Views.BasisView.Font = fontObj;
                  frame.Views.BasisView.TextColor = colObj;
                  frame.Views.BasisView.TextStyle = styleObj;
                  break;
               default:
                  Debug("SetCylPlotViewTextAtt", "Invalid View Id: " + id);
                  break;
            }
            return true;
         } else {
            return false;
         }
      }

      /// <summary>
      /// AxisSet: XYZ, Left, Right, XYLeft, XYRight, Origin, OriginXY or None
      /// </summary>
      public bool SetCylPlotViewAxisAtt(string path, int id, string axes, string axPen, float axLen, IPoint3D axPos) {
         Debug("SetCylPlotViewAxisAtt", FormatPath(path) + ", id=" + id + ", axes=" + axes + ", pen=" + axPen
            + ", len=" + Format(axLen) + ", pos=" + axPos);
         CylPlotFrame frame = GetFrame(path) as CylPlotFrame;
         if(frame != null) {
            UpdateAlias(path, frame);
            // Kept when the axis set string fails to parse, so an invalid name still yields an XYZ
            // axis set.
            AxisSet3D axisSet = AxisSet3D.XYZ;
            try {
               axisSet = (AxisSet3D)Enum.Parse(typeof(AxisSet3D), axes, true);
            } catch(Exception) {
               Debug("SetCylPlotViewAxisAtt", "Ignore Invalid AxisSet: " + axes);
            }
            Pen penObj = GetPen(axPen);
            switch(id) {
               // Id 0 sets the frame-wide axis pen and gives the axis set to both the project and
               // basis views, but length and position only to the project view.
               case 0:
                  frame.Views.AxisPen = penObj;
                  frame.Views.ProjectView.Axes = axisSet;
                  frame.Views.ProjectView.AxesLength = axLen;
                  frame.Views.ProjectView.AxesPosition = axPos;
                  frame.Views.BasisView.Axes = axisSet;
                  break;
               case 1:
                  frame.Views.ProjectView.Axes = axisSet;
                  frame.Views.ProjectView.AxisPen = penObj;
                  frame.Views.ProjectView.AxesLength = axLen;
                  frame.Views.ProjectView.AxesPosition = axPos;
                  break;
               // The main axis and excenter views take just the pen; the parsed axis set, length
               // and position are ignored for ids 2 and 3.
               case 2:
                  frame.Views.MainAxisView.AxisPen = penObj;
                  break;
               case 3:
                  frame.Views.ExcenterView.AxisPen = penObj;
                  break;
               case 4:
                  frame.Views.BasisView.AxisPen = penObj;
                  frame.Views.BasisView.Axes = axisSet;
                  break;
               default:
                  Debug("SetCylPlotViewAxisAtt", "Invalid View Id: " + id);
                  break;
            }
            return true;
         } else {
            return false;
         }
      }

      public bool SetCylPlotViewArrowAtt(string path, int id, float arrLen, int arrGrid) {
         // Arrow length applies to the project and basis views, and the grid value only to the
         // project view.
         Debug("SetCylPlotViewArrowAtt", FormatPath(path) + ", id=" + id + ", len=" + Format(arrLen) + ", grid=" + arrGrid);
         CylPlotFrame frame = GetFrame(path) as CylPlotFrame;
         if(frame != null) {
            UpdateAlias(path, frame);
            // Only ids 0, 1 and 4 are handled; ids 2 and 3 are logged as invalid.
            switch(id) {
               case 0:
                  frame.Views.ProjectView.ArrowLength = arrLen;
                  frame.Views.ProjectView.ArrowGrid = arrGrid;
                  frame.Views.BasisView.ArrowLength = arrLen;
                  break;
               case 1:
                  frame.Views.ProjectView.ArrowLength = arrLen;
                  frame.Views.ProjectView.ArrowGrid = arrGrid;
                  break;
               case 4:
                  frame.Views.BasisView.ArrowLength = arrLen;
                  break;
               default:
                  Debug("SetCylPlotViewArrowAtt", "Invalid View Id: " + id);
                  break;
            }
            return true;
         } else {
            return false;
         }
      }

      public bool SetCylPlotViewLabelAtt(string path, int id, int barAln, int labAln, float labOffs, int digits) {
         // Both alignment ints are cast to HorAlign without a range check, so a value outside the
         // enum is logged and stored as a bare number.
         Debug("SetCylPlotViewLabelAtt", FormatPath(path) + ", id=" + id + ", barAln=" + (HorAlign)barAln
            + ", labAln=" + (HorAlign)labAln + ", labOffs=" + Format(labOffs) + ", digits=" + digits);
         CylPlotFrame frame = GetFrame(path) as CylPlotFrame;
         if(frame != null) {
            UpdateAlias(path, frame);
            // Label settings exist only for the main axis (2) and excenter (3) views; id 0 writes
            // the same values to both, and ids 1 and 4 are logged.
            switch(id) {
               case 0:
                  frame.Views.MainAxisView.BarAlign = (HorAlign)barAln;
                  frame.Views.MainAxisView.LabelOffset = labOffs;
                  frame.Views.MainAxisView.LabelAlign = (HorAlign)labAln;
                  frame.Views.MainAxisView.FractDigits = digits; 
                  frame.Views.ExcenterView.BarAlign = (HorAlign)barAln;
                  frame.Views.ExcenterView.LabelOffset = labOffs;
                  frame.Views.ExcenterView.LabelAlign = (HorAlign)labAln;
                  frame.Views.ExcenterView.FractDigits = digits;
                  break;
               case 2:
                  frame.Views.MainAxisView.BarAlign = (HorAlign)barAln;
                  frame.Views.MainAxisView.LabelOffset = labOffs;
                  frame.Views.MainAxisView.LabelAlign = (HorAlign)labAln;
                  frame.Views.MainAxisView.FractDigits = digits;
                  break;
               case 3:
                  frame.Views.ExcenterView.BarAlign = (HorAlign)barAln;
                  frame.Views.ExcenterView.LabelOffset = labOffs;
                  frame.Views.ExcenterView.LabelAlign = (HorAlign)labAln;
                  frame.Views.ExcenterView.FractDigits = digits;
                  break;
               default:
                  Debug("SetCylPlotViewLabelAtt", "Invalid View Id: " + id);
                  break;
            }
            return true;
         } else {
            return false;
         }
      }

      public bool SetCylPlotViewExcAtt(string path, string excPen, string excDrawStyles, float dotSize) {
         // Takes no view id, since deviation pen, draw styles and dot size apply only to the
         // excenter view.
         Debug("SetCylPlotViewExcAtt", FormatPath(path) + ", pen=" + excPen + ", styles=" + excDrawStyles + ", dotSize=" + Format(dotSize));
         CylPlotFrame frame = GetFrame(path) as CylPlotFrame;
         if(frame != null) {
            UpdateAlias(path, frame);
            frame.Views.ExcenterView.DevPen = GetPen(excPen);
            // The draw-style string is turned into the view's style value by ExcenterView.Parse.
            frame.Views.ExcenterView.DrawStyles = ExcenterView.Parse(excDrawStyles);
            frame.Views.ExcenterView.DotSize = dotSize;
            return true;
         } else {
            return false;
         }
      }

      // Attributes that are applicable for the Project View.

      public bool SetCylPlotViewProjAtt(string path, int grid, InterpolationMode mode, CurveStyle3D draw, FillStyle3D fill,
            string origins, string edges, string curve, string dev, string peak, string tol, bool centered) {
         // Sets project-view drawing: grid and interpolation on the frame, curve and fill style on
         // the project view, and six pens on the shared frame attributes.
         Debug("SetCylPlotViewProjAtt", FormatPath(path) + ", grid=" + grid + ", ipol=" + mode
            + ", draw=" + draw + ", fill=" + fill + ", origins=" + origins + ", edges=" + edges + ", curve=" + curve
            + ", dev=" + dev + ", peak=" + peak + ", tol=" + tol + ", centered=" + centered);
         CylPlotFrame frame = GetFrame(path) as CylPlotFrame;
         if(frame != null) {
            UpdateAlias(path, frame);
            // The grid goes through the frame method SetGrid together with the interpolation mode,
            // not through a view property.
            frame.SetGrid(grid, mode);
            frame.Views.ProjectView.CurveStyle = draw;
            frame.Views.ProjectView.FillStyle = fill;
            // These pens are stored in frame.Views.Attributes, which is shared by the frame's
            // views rather than held by the project view alone.
            frame.Views.Attributes.OriginPen = GetPen(origins);
            frame.Views.Attributes.EdgePen = GetPen(edges);
            frame.Views.Attributes.CurvePen = GetPen(curve);
            frame.Views.Attributes.DeviationPen = GetPen(dev);
            frame.Views.Attributes.PeakPen = GetPen(peak);
            frame.Views.Attributes.TolerancePen = GetPen(tol);
            frame.Views.Centered = centered;
            return true;
         } else {
            return false;
         }
      }

      // Attributes that are applicable for the Basis View.

      public bool SetCylPlotViewDrawAtt(string path, string basec, string bright, string dark, float lightLat, float lightLon) {
         // Sets the shading used for filled drawing: three fill colors and a light direction given
         // as latitude and longitude.
         Debug("SetCylPlotViewDrawAtt", FormatPath(path) + ", base=" + basec + ", bright=" + bright
            + ", dark=" + dark + ", light=(" + Format(lightLat) + ";" + Format(lightLon) + ")");
         CylPlotFrame frame = GetFrame(path) as CylPlotFrame;
         if(frame != null) {
            UpdateAlias(path, frame);
            // Each color name is resolved separately through GetColor.
            frame.Views.Attributes.FillColors.Base = GetColor(basec);
            frame.Views.Attributes.FillColors.Bright = GetColor(bright);
            frame.Views.Attributes.FillColors.Dark = GetColor(dark);
            frame.Views.Attributes.LightSource.Lat = lightLat;
            frame.Views.Attributes.LightSource.Lon = lightLon;
            return true;
         } else {
            return false;
         }
      }

      // Cylindricity Plots

      public bool AddCylPlot(string path, float x, float y, float diameter, float tolLow, float tolUp, double[] transform) {
         // Creates the cylinder plot at (x, y), replacing any plot already stored at that
         // position.
         Debug("AddCylPlot", FormatPlot(path, x, y) + ", dia=" + Format(diameter) + ", tol=(" + Format(tolLow) + ".." + Format(tolUp) + ")");
         CylPlotFrame frame = GetFrame(path) as CylPlotFrame;
         // The transform must hold exactly six values; any other length, a null array or a missing
         // frame returns false with nothing changed.
         if(frame != null && transform != null && transform.Length == 6) {
            // Plots are looked up by their (x, y) position, so adding at a used position removes
            // the old plot and all its curves first.
            CylPlot plot = frame.Plots[x, y] as CylPlot;
            if(plot != null) {
               frame.Plots.Remove(plot);
            }
            plot = new CylPlot();
            plot.X = x;
            plot.Y = y;
            plot.Diameter = diameter;
            // All six transform values are handed to CreateFromEuler to build the plot's
            // transform.
            plot.Transform = Transform3D.CreateFromEuler(transform);
            // The tolerance is stored as the low and high bounds given.
            plot.Tolerance.Set(tolLow, tolUp);
            frame.Plots.Add(plot);
            // Here the alias is recorded for the new plot rather than for the frame.
            UpdateAlias(path, plot);
            return true;
         } else {
            return false;
         }
      }

      public bool AddCylPlotCurve(string path, float x, float y, string crv, double[] transform, IEnumerable points) {
         // Adds or replaces a named curve in the plot at (x, y) and fills it from the given
         // points.
         Debug("AddCylPlotCurve", FormatPlot(path, x, y) + ", crv=" + crv + ", ...");
         CylPlotFrame frame = GetFrame(path) as CylPlotFrame;
         // The same six-value transform check as in AddCylPlot applies, even though only the first
         // three entries are read below.
         if(frame != null && transform != null && transform.Length == 6) {
            CylPlot plot = frame.Plots[x, y] as CylPlot;
            if(plot != null) {
               // A curve with the same name is removed first, so a repeated call replaces the
               // curve instead of adding a second one.
               PlotCurve3D curve = plot.Curves[crv];
               if(curve != null) {
                  plot.Curves.Remove(crv);
               }
               curve = new PlotCurve3D();
               // The new curve gets a fresh transform holding only the offsets transform[0] to
               // transform[2].
               Transform3D trans = new Transform3D();
               trans.XOffset = transform[0];
               trans.YOffset = transform[1];
               trans.ZOffset = transform[2];
               curve.Transform = trans;
               plot.Curves.Add(crv, curve); // start with an empty point set
               if(points != null) {
                  // Each element is cast to PlotPoint by foreach, so an element of another type
                  // throws InvalidCastException and leaves the curve partly filled.
                  foreach(PlotPoint point in points) {
                     curve.Points.Add(point);
                  }
                  curve.Points.Closed = true; // converted polar deviation points are always closed!
                  // The closed flag is set before the conversion, which runs only when points were
                  // given; with null points the curve stays empty and unconverted.
                  curve.ConvertPolarToLinear();
               }
               // The alias is recorded for the curve, and only on success.
               UpdateAlias(path, curve);
               return true;
            } else { // error: plot not found
               Debug("SetCylPlotCurve", "Error: Plot[" + Format(x) + ";" + Format(y) + "] not found!");
            }
         }
         // Reached for a missing frame, a bad transform array or a missing plot.
         return false;
      }

      /// <param name="path">ref. to cylindricity plot frame</param>
      /// <param name="crvPen">command code: line drawing pen (may use pen string) </param>
      /// <param name="devPen">command code: deviation drawing pen (may use pen string) </param>
      /// <param name="peakPen">command code: peak drawing pen (may use pen string) </param>
      /// <param name="peakLen">lengt of the peak arrow</param>
      public bool SetCylPlotCurveAtt(string path, float x, float y, string crv, string crvPen, string devPen, string peakPen, float peakLen, bool closed) {
         // Changes the pens, peak length and closed flag of a curve that already exists; it never
         // creates one.
         Debug("SetCylPlotAtt", FormatPlot(path, x, y) + ", crv=" + crv + ", crvPen=" + crvPen
            + ", devPen=" + devPen + ", peakPen=" + peakPen + ", peakLen=" + Format(peakLen));
         CylPlotFrame frame = GetFrame(path) as CylPlotFrame;
         if(frame != null) {
            CylPlot plot = frame.Plots[x, y] as CylPlot;
            if(plot != null) {
               PlotCurve3D curve = plot.Curves[crv];
               if(curve != null) {
                  // Each of the three pen arguments is resolved through GetPen on its own.
                  curve.CurvePen = GetPen(crvPen);
                  curve.DeviationPen = GetPen(devPen);
                  curve.PeakPen = GetPen(peakPen);
                  curve.PeakLen = peakLen;
                  // The closed flag here overrides the true set by AddCylPlotCurve, so passing
                  // false reopens a converted curve.
                  curve.Points.Closed = closed;
                  UpdateAlias(path, curve);
                  return true;
               } else { // error: curve not found
                  Debug("SetCylPlotCurveAtt", "Error: Curve '" + crv + "' not found!");
               }
            } else { // error: plot not found
               Debug("SetCylPlotCurveAtt", "Error: Plot[" + Format(x) + ";" + Format(y) + "] not found!");
            }
         }
         // Reached when the frame, the plot at (x, y) or the named curve is missing.
         return false;
      }

      public bool SetCylPlotSortOrder(string path, float x, float y, int order) {
         // Sets the sort order of the curves in the plot at (x, y).
         Debug("SetCylPlotSortOrder", FormatPlot(path, x, y) + ", order= #" + order + " - " + (PlotCurves3D.SortOrder)order);
         CylPlotFrame frame = GetFrame(path) as CylPlotFrame;
         if(frame != null) {
            CylPlot plot = frame.Plots[x, y] as CylPlot;
            if(plot != null) {
               // The int is cast to the sort-order enum without a range check, so a value outside
               // the enum is stored as-is.
               plot.Curves.Order = (PlotCurves3D.SortOrder)order;
               UpdateAlias(path, plot);
               return true;
            } else { // error: plot not found
               Debug("SetCylPlotCurveAtt", "Error: Plot[" + Format(x) + ";" + Format(y) + "] not found!");
            }
         }
         // Reached when the frame or the plot at (x, y) is missing.
         return false;
      }
   }
}
