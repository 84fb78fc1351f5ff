/*
 * Abstract base for plot editor controls that fill their parent. Its static helpers choose an
 * editor for a plot collection's element type and construct a new plot of that type by reflection.
 * Subclasses take a plot through Plot, report ContentValid and write edits back in Apply.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Drareno.Controls;
using Drareno.Plotting;
using Drareno.Services;

namespace Drareno.Controls.Design
{

	internal abstract class PlotEditorBase : Control
        {
                public abstract Plot Plot { set; }
                public abstract bool ContentValid { get; }

                /// <summary>
                /// Only the LinearPlot and PolarPlot element types get an editor; any other type
                /// returns null, and an exception thrown while constructing an editor is logged
                /// before returning null.
                /// </summary>
                public static PlotEditorBase CreateEditor(PlotCollection coll)
                {
                        Type type = coll.ElementType;
                        try
                        {
                                if(type == typeof(LinearPlot))
                                {
                                        return new LinearPlotEditor();
                                }
                                else if(type == typeof(PolarPlot))
                                {
                                        return new PolarPlotEditor();
                                }
                        }
                        catch(Exception ex)
                        {
                                Logger.LogError(null, "PlotEditorBase.CreateEditor",
                                                "Unable to create PlotEditor for type '" + type + "'", ex);
                        }
                        return null;
                }

                public static Plot CreatePlot(PlotCollection coll)
                {
                        Type type = coll.ElementType;
                        try
                        {
                                // Only a public parameterless constructor is looked up; without
                                // one, or if the created object is not a Plot, the result is null.
                                ConstructorInfo ci = type.GetConstructor(Type.EmptyTypes);
                                if(ci != null)
                                {
                                        return ci.Invoke(new object[] {}) as Plot;
                                }
                        }
                        catch(Exception ex)
                        {
                                Logger.LogError(null, "PlotEditorBase.CreatePlot",
                                                "Unable to create Plot of type '" + type + "'", ex);
                        }
                        return null;
                }

                internal PlotEditorBase()
                {
                        Dock = DockStyle.Fill;
                }

                public event EventHandler ContentValidChanged;

                public abstract void Apply();

                /// <summary>
                /// Raises on every call without comparing against an earlier validity, and passes
                /// this editor as the sender in place of the original source.
                /// </summary>
                protected void OnContentValidChanged(Object source, EventArgs args)
                {
                        if(ContentValidChanged != null)
                        {
                                ContentValidChanged(this, EventArgs.Empty);
                        }
                }
        }
}
