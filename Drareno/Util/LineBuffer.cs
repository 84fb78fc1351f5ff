/*
 * Collects consecutive line segments drawn with the same pen into one GraphicsPath and draws that
 * path only when the pen changes or Close is called, so a polyline costs one DrawPath call per pen
 * run.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Drareno.Drawing;
using Drareno.Services;

namespace Drareno.Util {
    internal class LineBuffer {

        /// <summary>
        /// Draws on gc; the start pen only ever draws the empty path, so nothing shows until Add.
        /// </summary>
        internal LineBuffer(Graphics gc) {
            _gc = gc;
            _path = new GraphicsPath();
            _pen = Pens.Black;
            // A NaN in _last.X means there is no current point, so the next Add starts a new run
            // at its own point.
            _last = new PointF(float.NaN, float.NaN);
        }

        internal void Add(Pen p, float x, float y) {
            // An empty pen flushes the path like Close does; because _last is cleared, the point
            // then only becomes the start of the next run.
            if (PenContainer.IsEmpty(p)) {
                Close();
            }
            else if (!p.Equals(_pen)) {
                // Buffer ausgeben
                _gc.DrawPath(_pen, _path);
                _path.Reset();
                _pen = p;
            }
            if (float.IsNaN(_last.X)) {
                _last.X = x;
                _last.Y = y;
            }
            // Linie zum Buffer hinzufuegen
            _path.AddLine(_last.X, _last.Y, x, y);
            _last.X = x;
            _last.Y = y;
        }

        internal void Close() {
            try {
                // letzte Linie
                _gc.DrawPath(_pen, _path);
            }
            catch (Exception exc) {
                Logger.LogError(this, "Close", "", exc);
            }
            _path.Reset();
            _last.X = float.NaN;
        }

        private Graphics _gc;
        private GraphicsPath _path;
        private Pen _pen;
        private PointF _last;
    }
}
