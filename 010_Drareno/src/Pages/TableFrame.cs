namespace Drareno.Pages
{
using MpcMath = System.Math;
using System;
using System.Collections;
using Drareno.Drawing;
using Drareno.Collections;

/// <summary>
/// Frame that holds a Table. The table's changes are forwarded as frame changes.
/// </summary>
public class TableFrame: Frame, ITableFrame {

   public static int DefaultTableSize { get { return 2; } }

   #region construction + initialization

   public TableFrame(): base() { Init(DefaultTableSize, DefaultTableSize); }

   public TableFrame(string name): base(name)
      { Init(DefaultTableSize, DefaultTableSize); }

   public TableFrame(string name, float x, float y,
                     float w, float h, float phi): base(name, x, y, w, h, phi)
      { Init(DefaultTableSize, DefaultTableSize); }

   public TableFrame(string name, RectF rect): base(name, rect)
      { Init(DefaultTableSize, DefaultTableSize); }

   public TableFrame(string name, int rows, int cols): base(name)
      { Init(rows, cols); }

   public TableFrame(string name, int rows, int cols,
                 float x, float y, float w, float h, float phi): base(name, x, y, w, h, phi)
      { Init(rows, cols); }

   public TableFrame(string name, int rows, int cols, RectF rect): base(name, rect)
      { Init(rows, cols); }

   /// <summary>
   /// Every constructor comes here. It starts with auto layout off and subscribes to the new table.
   /// </summary>
   private void Init(int rows, int cols) // serves constructors
   {
      _autoLayout = TableAutoLayout.None;
      _table = new Table(rows, cols);
      _table.TableChanged += new TableEvent(OnTableChanged);
   }

   #endregion

   #region freeing

   /// <summary>
   /// Unsubscribes before disposing the table, then drops it so a second call does nothing.
   /// </summary>
   public override void Dispose()
   {
      lock (this) {
         if (_table != null) {
            _table.TableChanged -= new TableEvent(OnTableChanged);
            _table.Dispose();
            _table = null;
         }
      }
      base.Dispose();
   }

   #endregion

   #region util

   /// <summary>
   /// The frame's own shapes followed by the table's alias elements.
   /// </summary>
   public override ICollection AliasElements {
      get {
         ArrayList aliasElements = new ArrayList(Shapes);
         aliasElements.AddRange(_table.AliasElements);
         return aliasElements;
      }
   }

   #endregion

   public TableAutoLayout AutoLayout {
      get { return _autoLayout; }
      set {
         if (_autoLayout != value) {
            lock(this) {
               _autoLayout = value;
               FireFrameChangedEvent(FrameEventOpCode.FrameChanged, this);
            }
         }  
      }
   }

   public Table Table { get { return _table; } }

   internal void SetTable(Table t) { _table = t; }

   /// <summary>
   /// Grows the frame by the new row's height, then rescales all rows so they still fill it. Row
   /// heights are treated as percentages. Example: client height 100 with rows of 50 and 50;
   /// AddRow(50) gives a new row of 50, and factor 100/150 makes the rows about 33, 33 and 33.
   /// </summary>
   public Row AddRow(float height)
   {
      lock (this) {
         float h1 = ClientHeight;

         Row row = null;
         if (height > 0) {
            Height += height;
            row = Table.AddRow(100.0f * height / h1);
         } else {
            Height += h1 / Table.RowCount;
            row = Table.AddRow(0.0f);
         }

         // Assumes ClientHeight has grown by the amount added to Height.
         float factor = h1 / ClientHeight;
         foreach(Row rowx in Table.Rows)
            rowx.Height *= factor;

         return row;
      }
   }

   /// <summary>
   /// Same scheme as AddRow, applied to widths.
   /// </summary>
   public Column AddColumn(float width)
   {
      lock (this) {
         float w1 = ClientWidth;

         Column column = null;
         if (width > 0) {
            Width += width;
            column = Table.AddColumn(100.0f * width / w1);
         } else {
            Width += w1 / Table.ColumnCount;
            column = Table.AddColumn(0.0f);
         }

         float factor = w1 / ClientWidth;
         foreach(Column colx in Table.Columns)
            colx.Width *= factor;

         return column;
      }
   }

   #region event handlers

   private void OnTableChanged(object sender, TableEventArgs args)
   {
      FireFrameChangedEvent(FrameEventOpCode.FrameChanged, this);
   }

   #endregion

   #region member data

   private Table _table;
   private TableAutoLayout _autoLayout;

   #endregion
}
}
