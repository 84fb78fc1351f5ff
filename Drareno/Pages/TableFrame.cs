/*
 * A frame that lays out a Table of rows and columns. Each constructor builds a table, 2 by 2
 * unless sizes are given, and subscribes to its change event, which is re-raised as FrameChanged;
 * an AutoLayout change does the same. AddRow and AddColumn grow the frame and rescale the
 * percentage sizes, SetTable swaps in a new table and disposes the old one, and Dispose
 * unsubscribes from and disposes the table. Mutations lock on the frame itself.
 */
namespace Drareno.Pages
{
using MpcMath = System.Math;
using System;
using System.Collections;
using Drareno.Drawing;
using Drareno.Collections;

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
   /// The table is owned by this frame; its TableChanged handler must be removed before the table
   /// is replaced or disposed, as SetTable and Dispose do.
   /// </summary>
   private void Init(int rows, int cols) // serves constructors
   {
      _autoLayout = TableAutoLayout.None;
      _table = new Table(rows, cols);
      _table.TableChanged += new TableEvent(OnTableChanged);
   }

   #endregion

   #region freeing

   public override void Dispose()
   {
      // The field is set to null after disposing, so a second Dispose skips this block and
      // DrawForeground returns early.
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

   public override ICollection AliasElements {
      get {
         // A new list is built on each call: the frame's Shapes first, then the table's alias
         // elements.
         ArrayList aliasElements = new ArrayList(Shapes);
         aliasElements.AddRange(_table.AliasElements);
         return aliasElements;
      }
   }

   #endregion

   public TableAutoLayout AutoLayout {
      get { return _autoLayout; }
      set {
         // FrameChanged is raised only when the value actually changes.
         if (_autoLayout != value) {
            lock(this) {
               _autoLayout = value;
               FireFrameChangedEvent(FrameEventOpCode.FrameChanged, this);
            }
         }  
      }
   }

   public Table Table { get { return _table; } }

   internal void SetTable(Table t)
   {
      lock (this) {
         // Without this check, passing the current table would dispose the very table that is then
         // kept.
         if (_table == t) return;
         if (_table != null) {
            _table.TableChanged -= new TableEvent(OnTableChanged);
            _table.Dispose();
         }
         _table = t;
         if (_table != null)
            _table.TableChanged += new TableEvent(OnTableChanged);
      }
   }

   /// <summary>
   /// Sizes are percentages of the client height measured before the frame grows. Example: with
   /// ClientHeight 100 and height 20, the new row gets 20. If ClientHeight then grows to 120,
   /// factor 100/120 scales every row, the new one included, so it ends at about 16.7 and rows that
   /// summed to 100 sum to about 83.3. A height of 0 or less grows the frame by the average row
   /// height, using RowCount from before the add, and leaves the new row at 0, which Edges replaces
   /// with the default share.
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

         float factor = h1 / ClientHeight;
         foreach(Row rowx in Table.Rows)
            rowx.Height *= factor;

         return row;
      }
   }

   /// <summary>
   /// Mirrors AddRow for widths. Example: with ClientWidth 200, width 50 gives the new column 25
   /// before the rescale by 200 divided by the new ClientWidth. A width of 0 or less adds the
   /// average column width and a 0-percent column.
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

   /// <summary>
   /// Draws the table into the client area: row heights and column widths are percentages (0
   /// takes the table's default share), scaled to fill the client size. Each cell is read
   /// through a TableDrawContext (item, then row or column, then table): its brush fills it,
   /// its drawables draw into it (turned by its orientation), and its bottom and right border
   /// pens draw the inner lines; the outer edge is the frame's border. A cell spans CellWidth
   /// columns and CellHeight rows.
   /// </summary>
   protected override void DrawForeground(System.Drawing.Graphics g, object context)
   {
      // The field is read once, so the whole pass uses one table even if SetTable or Dispose
      // replaces it meanwhile.
      Table t = _table;
      if (t == null || t.Disposed)
         return;
      TableDrawContext tc = new TableDrawContext(context as DrawContext, this);
      int rows = t.RowCount, cols = t.ColumnCount;
      float[] y = Edges(t.Rows, t.DefaultRowHeight, ClientHeight, rows);
      float[] x = Edges(t.Columns, t.DefaultColumnWidth, ClientWidth, cols);
      // Marks cells already drawn as part of an earlier cell's span, so that no cell is drawn
      // twice.
      bool[,] covered = new bool[rows, cols];
      for (int r = 0; r < rows; r++) {
         for (int c = 0; c < cols; c++) {
            TableItem ti = t[r][c];
            if (covered[r, c] || ti == null)
               continue;
            // The span is at least 1 and is clipped at the table edge. Example: with 3 rows, an
            // item at r = 2 with CellHeight 2 gets r2 = min(3, 4) = 3.
            int r2 = MpcMath.Min(rows, r + MpcMath.Max(1, ti.CellHeight));
            int c2 = MpcMath.Min(cols, c + MpcMath.Max(1, ti.CellWidth));
            for (int rr = r; rr < r2; rr++)
               for (int cc = c; cc < c2; cc++)
                  covered[rr, cc] = true;
            float w = x[c2] - x[c], h = y[r2] - y[r];
            // The context has to be pointed at this cell before its brush, orientation and pens
            // are read, because each of them is resolved per item.
            tc.SetItemIndex(r, c);
            System.Drawing.Brush brush = tc.Brush;
            if (brush != null)
               g.FillRectangle(brush, x[c], y[r], w, h);
            // Save and Restore undo the cell's translation and rotation, so the border lines and
            // the next cell use frame coordinates.
            System.Drawing.Drawing2D.GraphicsState state = g.Save();
            g.TranslateTransform(x[c], y[r]);
            switch (tc.Orientation) {
               // For 90 and 270 degrees the width and height are swapped in the Draw call, so the
               // item lays out in its own rotated axes. For 90 degrees the origin moves to the
               // bottom-left corner, so the item's x axis runs up the cell.
               case ItemOrient.Rotate90:  g.TranslateTransform(0, h); g.RotateTransform(-90); ti.Draw(g, h, w, tc); break;
               case ItemOrient.Rotate180: g.TranslateTransform(w, h); g.RotateTransform(180); ti.Draw(g, w, h, tc); break;
               case ItemOrient.Rotate270: g.TranslateTransform(w, 0); g.RotateTransform(90);  ti.Draw(g, h, w, tc); break;
               default: ti.Draw(g, w, h, tc); break;
            }
            g.Restore(state);
            System.Drawing.Pen hor = tc.HorBorderPen, vert = tc.VertBorderPen;
            // The last row and last column skip their bottom and right lines.
            if (hor != null && r2 < rows)
               g.DrawLine(hor, x[c], y[r2], x[c2], y[r2]);
            if (vert != null && c2 < cols)
               g.DrawLine(vert, x[c2], y[r], x[c2], y[r2]);
         }
      }
   }

   /// <summary>
   /// The n + 1 edges of rows or columns (entries with Height or Width) over the length size.
   /// </summary>
   private static float[] Edges(ICollection entries, float defPercent, float size, int n)
   {
      // Example: n = 3 with sizes 50, 0 and 30, default 20 and size 200 gives p = 50, 20, 30 with
      // sum 100, so the edges are 0, 100, 140 and 200.
      float[] p = new float[n];
      float sum = 0;
      int k = 0;
      foreach (TableEntry e in entries) {
         // Entries beyond n are ignored. If there are fewer entries than n, the missing slots keep
         // 0 and get no width while sum is positive.
         if (k == n)
            break;
         Row row = e as Row;
         float v = (row != null) ? row.Height : ((Column)e).Width;
         p[k] = Drareno.Util.Math.LessEps(v) ? defPercent : v;
         sum += p[k++];
      }
      float[] edges = new float[n + 1];
      for (int i = 0; i < n; i++)
         edges[i + 1] = edges[i] + ((sum > 0) ? p[i] * size / sum : size / n);
      return edges;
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
