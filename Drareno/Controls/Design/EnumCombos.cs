using System;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Drareno;
using Drareno.Drawing;

namespace Drareno.Controls.Design
{
    /// <summary>Provides a container combo box for an <see cref="Align"/> object type.</summary>
    public class AlignCombo : EnumCombo
    {
        protected override Type ContainedType { get { return typeof(Drareno.Drawing.Align); } }

        /// <summary>The selected align value.</summary>
        public Align Align
        {
            // Casting unboxes SelectedItem, so this getter throws when nothing is selected.
            get { return (Align)SelectedItem; }
            set { SelectedItem = value; }
        }

        /// <summary>Constructs a <see cref="AlignCombo"/>.</summary>
        public AlignCombo()
        {
        }
    }

    /// <summary>Provides a container combo box for an <see cref="ImageAlign"/> object type.</summary>
    public class ImageAlignCombo : EnumCombo
    {
        protected override Type ContainedType { get { return typeof(Drareno.Drawing.ImageAlign); } }

        /// <summary>The selected ImageAlign value.</summary>
        public ImageAlign ImageAlign
        {
            // Same as AlignCombo: the cast fails when SelectedItem is null.
            get { return (ImageAlign)SelectedItem; }
            set { SelectedItem = value; }
        }

        /// <summary>Constructs a <see cref="ImageAlignCombo"/>.</summary>
        public ImageAlignCombo()
        {
        }
    }

    /// <summary>Provides a container combo box for an <see cref="TextStyle"/> object type.</summary>
    public class TextStyleCombo : EnumCombo
    {
        protected override Type ContainedType { get { return typeof(Drareno.Drawing.TextStyle); } }

        /// <summary>The selected TextStyle value.</summary>
        public TextStyle TextStyle
        {
            get { return (TextStyle)SelectedItem; }
            set { SelectedItem = value; }
        }

        /// <summary>Constructs a <see cref="TextStyleCombo"/>.</summary>
        public TextStyleCombo()
        {
        }
    }

    /// <summary>Provides a container combo box for an <see cref="NumberStyle"/> object type.</summary>
    public class NumStyleCombo : EnumCombo
    {
        protected override Type ContainedType { get { return typeof(Drareno.Drawing.NumberStyle); } }

        /// <summary>The selected NumberStyle value.</summary>
        public NumberStyle NumberStyle
        {
            get { return (NumberStyle)SelectedItem; }
            set { SelectedItem = value; }
        }

        /// <summary>Constructs a <see cref="NumStyleCombo"/>.</summary>
        public NumStyleCombo()
        {
        }
    }

    /// <summary>Provides a container combo box for an <see cref="MapMode"/> object type.</summary>
    public class MapModeCombo : EnumCombo
    {
        /// <summary>
        /// MapMode is a type nested inside ColorTable.
        /// </summary>
        protected override Type ContainedType { get { return typeof(Drareno.Drawing.ColorTable.MapMode); } }

        /// <summary>The selected MapMode value.</summary>
        public ColorTable.MapMode MapMode
        {
            get { return (ColorTable.MapMode)SelectedItem; }
            set { SelectedItem = value; }
        }

        /// <summary>Constructs a <see cref="MapModeCombo"/>.</summary>
        public MapModeCombo()
        {
        }
    }




    /// <summary>Provides a container combo box for an <see cref="DashStyle"/> object type.</summary>
    public class DashCombo : EnumCombo
    {
        protected override Type ContainedType { get { return typeof(System.Drawing.Drawing2D.DashStyle); } }

        /// <summary>The selected DashStyle value.</summary>
        public System.Drawing.Drawing2D.DashStyle DashStyle
        {
            // Refers to the System.Drawing.Drawing2D DashStyle, not a drawing-library type.
            get { return (DashStyle)SelectedItem; }
            set { SelectedItem = value; }
        }

        /// <summary>Constructs a <see cref="DashCombo"/>.</summary>
        public DashCombo()
        {
        }
    }

    /// <summary>Provides a container combo box for an <see cref="PenAlignment"/> object type.</summary>
    public class PenAlignCombo : EnumCombo
    {
        protected override Type ContainedType { get { return typeof(System.Drawing.Drawing2D.PenAlignment); } }

        /// <summary>The selected PenAlignment value.</summary>
        public System.Drawing.Drawing2D.PenAlignment PenAlignment
        {
            get { return (PenAlignment)SelectedItem; }
            set { SelectedItem = value; }
        }

        /// <summary>Constructs a <see cref="PenAlignCombo"/>.</summary>
        public PenAlignCombo()
        {
        }
    }

    /// <summary>Provides a container combo box for an <see cref="LineJoin"/> object type.</summary>
    public class LineJoinCombo : EnumCombo
    {
        protected override Type ContainedType { get { return typeof(System.Drawing.Drawing2D.LineJoin); } }

        /// <summary>The selected LineJoin value.</summary>
        public System.Drawing.Drawing2D.LineJoin LineJoin
        {
            get { return (LineJoin)SelectedItem; }
            set { SelectedItem = value; }
        }

        /// <summary>Constructs a <see cref="LineJoinCombo"/>.</summary>
        public LineJoinCombo()
        {
        }
    }

    /// <summary>Provides a container combo box for an <see cref="HatchStyle"/> object type.</summary>
    public class HatchStyleCombo : EnumCombo
    {
        /// <summary>
        /// HatchStyle has aliased values, so several names share one number; selecting by value
        /// picks whichever matching item comes first.
        /// </summary>
        protected override Type ContainedType { get { return typeof(System.Drawing.Drawing2D.HatchStyle); } }

        /// <summary>The selected HatchStyle value.</summary>
        public System.Drawing.Drawing2D.HatchStyle HatchStyle
        {
            get { return (HatchStyle)SelectedItem; }
            set { SelectedItem = value; }
        }

        /// <summary>Constructs a <see cref="HatchStyleCombo"/>.</summary>
        public HatchStyleCombo()
        {
        }
    }
}
