/*
 * Shows and edits the shared formatting of a table, row, column or single table item through five
 * control groups. A setter copies the object's values into the groups, and Apply copies the groups
 * back into whichever object was set last. Border pens depend on the kind: rows carry only a
 * horizontal pen, columns only a vertical one, and the table and items carry both. The panel's
 * validity is the conjunction of the groups' validity.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Drareno.Collections;
using Drareno.Controls;

namespace Drareno.Controls.Design
{
    internal class TableEntryPanel : PanelBase
    {
        /// <summary>
        /// After either setter is given a non-null value, exactly one of _base and _item is
        /// non-null, and that one is the object Apply writes to.
        /// </summary>
        private TableBase                   _base;
        private TableItem                   _item;

        /// <summary>
        /// Each group's ContentValidChanged is hooked to OnContentValidChanged here and unhooked in
        /// Dispose.
        /// </summary>
        private BorderGroup                 borderGroup;
        private LayoutGroup                 layoutGroup;
		private TextGroup					textGroup;
        private NumberGroup                 numberGroup;
        private ImageGroup                  imageGroup;

        public TableEntryPanel(ColorTableDialog box)
        {
            borderGroup = new BorderGroup(box);
            layoutGroup = new LayoutGroup();
            textGroup   = new TextGroup();
            numberGroup = new NumberGroup();
            imageGroup  = new ImageGroup();

            borderGroup.ContentValidChanged += new EventHandler(OnContentValidChanged);
            layoutGroup.ContentValidChanged += new EventHandler(OnContentValidChanged);
            textGroup.ContentValidChanged   += new EventHandler(OnContentValidChanged);
            numberGroup.ContentValidChanged += new EventHandler(OnContentValidChanged);
            imageGroup.ContentValidChanged  += new EventHandler(OnContentValidChanged);

            this.Controls.Add(borderGroup);
            this.Controls.Add(layoutGroup);
            this.Controls.Add(textGroup);
            this.Controls.Add(numberGroup);
            this.Controls.Add(imageGroup);

            this.Dock = System.Windows.Forms.DockStyle.Right;
            this.Name = "tableEntryPanel";
        }

        public TableBase TableBase
        {
            set
            {
                _base = value;
                // Clearing _item makes Apply target this table-level object only. Passing null
                // clears both targets, so Apply does nothing while the groups keep their old
                // values.
                _item = null;
                if (_base != null)
                {
                    borderGroup.ColorTable          = _base.ColorTable;
                    layoutGroup.Align               = _base.Align;
                    layoutGroup.ItemOrient          = _base.Orientation;

                    textGroup.SelectedFont          = _base.Font; 
                    textGroup.TextColor             = _base.TextColor;
                    textGroup.TextStyle             = _base.TextStyle;
                    numberGroup.NumberStyle         = _base.NumberStyle;
                    numberGroup.FractDigits         = _base.FractDigits;
                    imageGroup.ImageAlign           = _base.ImageAlign;
                    imageGroup.ImageScale           = _base.ImageScale;

                    // A TableEntry is a row or a column here. Anything else is handled only if it
                    // is the Table itself.
                    TableEntry entry                = _base as TableEntry;
                    Table table                     = _base as Table;
                    if (entry != null)
                    {
                        Row row                     = entry as Row;
                        Column col                  = entry as Column;
                        // For a row, the vertical pen shown in borderGroup keeps its previous
                        // value; Apply ignores it for rows.
                        if (row != null)
                        {
                            borderGroup.HorBorderPen        = row.HorBorderPen;
                        }
                        if (col != null)
                        {
                            borderGroup.VertBorderPen       = col.VertBorderPen;
                        }
                        borderGroup.Brush                   = entry.Brush;
                    }
                    else if (table != null)
                    {
                        // The table has both pens and a brush, so all three are loaded.
                        borderGroup.HorBorderPen        = table.HorBorderPen;
                        borderGroup.VertBorderPen       = table.VertBorderPen;
                        borderGroup.Brush               = table.Brush;
                    }
                }
            }
        }

        /// <summary>
        /// Items carry every property, including both pens, so no type test is needed.
        /// </summary>
        public TableItem TableItem
        {
            set
            {
                _item = value;
                // Clears _base so that Apply writes to this item and not to the last row, column
                // or table.
                _base = null;
                if (_item != null)
                {
                    borderGroup.HorBorderPen    = _item.HorBorderPen;
                    borderGroup.VertBorderPen   = _item.VertBorderPen;
                    borderGroup.Brush           = _item.Brush;
                    borderGroup.ColorTable      = _item.ColorTable;
                    layoutGroup.Align           = _item.Align;
                    layoutGroup.ItemOrient      = _item.Orientation;

                    textGroup.SelectedFont      = _item.Font;
                    textGroup.TextColor         = _item.TextColor;
                    textGroup.TextStyle         = _item.TextStyle;
                    numberGroup.NumberStyle     = _item.NumberStyle;
                    numberGroup.FractDigits     = _item.FractDigits;
                    imageGroup.ImageAlign       = _item.ImageAlign;
                    imageGroup.ImageScale       = _item.ImageScale;
                }
            }
        }

        /// <summary>
        /// False if any one group holds invalid input.
        /// </summary>
        public override bool ContentValid
        {
            get
            {
                return borderGroup.ContentValid && layoutGroup.ContentValid 
                    && textGroup.ContentValid && numberGroup.ContentValid && imageGroup.ContentValid;
            }
        }

        /// <summary>
        /// Order mirrors the setters. Shared properties go first, then the type-specific pens and
        /// brush, so a row receives only the horizontal pen and a column only the vertical one.
        /// </summary>
        public void Apply()
        {
            if (_base != null)
            {
                _base.ColorTable = borderGroup.ColorTable;
                _base.Align = layoutGroup.Align;
                _base.Orientation = layoutGroup.ItemOrient;

                _base.Font = textGroup.SelectedFont;
                _base.TextColor = textGroup.TextColor;
                _base.TextStyle = textGroup.TextStyle;
                _base.NumberStyle = numberGroup.NumberStyle;
                _base.FractDigits = numberGroup.FractDigits;
                _base.ImageAlign = imageGroup.ImageAlign;
                _base.ImageScale = imageGroup.ImageScale;

                TableEntry entry = _base as TableEntry;
                Table table = _base as Table;
                if (entry != null)
                {
                    Row row = entry as Row;
                    Column col = entry as Column;
                    if (row != null)
                    {
                        row.HorBorderPen = borderGroup.HorBorderPen;
                    }
                    if (col != null)
                    {
                        col.VertBorderPen = borderGroup.VertBorderPen;
                    }
                    entry.Brush = borderGroup.Brush;
                }
                else if (table != null)
                {
                    table.HorBorderPen = borderGroup.HorBorderPen;
                    table.VertBorderPen = borderGroup.VertBorderPen;
                    table.Brush = borderGroup.Brush;
                }
            }
            else if (_item != null)
            {
                // Item branch: writes every group value back, including both pens.
                _item.HorBorderPen = borderGroup.HorBorderPen;
                _item.VertBorderPen = borderGroup.VertBorderPen;
                _item.Brush = borderGroup.Brush;
                _item.ColorTable = borderGroup.ColorTable;
                _item.Align = layoutGroup.Align;
                _item.Orientation = layoutGroup.ItemOrient;

                _item.Font = textGroup.SelectedFont;
                _item.TextColor = textGroup.TextColor;
                _item.TextStyle = textGroup.TextStyle;
                _item.NumberStyle = numberGroup.NumberStyle;
                _item.FractDigits = numberGroup.FractDigits;
                _item.ImageAlign = imageGroup.ImageAlign;
                _item.ImageScale = imageGroup.ImageScale;
            }
        }

        /// <summary>
        /// Removing a new delegate works because delegates compare equal when they share target and
        /// method.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            borderGroup.ContentValidChanged -= new EventHandler(OnContentValidChanged);
            layoutGroup.ContentValidChanged -= new EventHandler(OnContentValidChanged);
            textGroup.ContentValidChanged   -= new EventHandler(OnContentValidChanged);
            numberGroup.ContentValidChanged -= new EventHandler(OnContentValidChanged);
            imageGroup.ContentValidChanged  -= new EventHandler(OnContentValidChanged);
            
            base.Dispose(disposing);
        }
    }
}
