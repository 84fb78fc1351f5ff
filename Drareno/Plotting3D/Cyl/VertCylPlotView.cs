using System;
using System.Globalization;

using Drareno.Collections;

using Drareno.Drawing;
using Drareno.Drawing.Design;
using Drareno.Plotting;
using Drareno.Util;
using Drareno.Drawing3D;

namespace Drareno.Plotting3D.Cyl
{
    /// <summary>
    /// Ermöglicht das Darstellen der eigentlichen Ansichten in Form von Exzentrizitätsdiagrammen.
    /// </summary>
    public abstract class VertCylPlotView : CylPlotView
    {
        /// <summary>
        /// Gibt an, in welchem Stil die Achsenwerte dargestellt werden sollen.
        /// </summary>
        protected UnitAttrib      _unitAttr;
        
        /// <summary>
        /// Gibt an, mit welcher Anzahl von Nachkommastellen Zahlen formatiert werden
        /// sollen. Ist der Wert negativ, so werden die Stellen mit Nullen aufgefüllt.
        /// </summary>
        protected int             _fract;
        /// <summary>
        /// Gibt die Ausrichtung der Beschriftung an der Skala an.
        /// </summary>
        protected HorAlign        _labAlign;
        /// <summary>
        /// Gibt die Ausrichtung der Skala zur Zeichnungsfläche an.
        /// </summary>
        protected HorAlign        _barAlign;
        /// <summary>
        /// Gibt den Abstand der Beschriftung zur Skala in Pixel an.
        /// </summary>
        protected float           _labOffs;

        /// <summary>
        /// Initialisiert die Instanz mit Standardeinstellungen.
        /// </summary>
        public VertCylPlotView() {
            Init();
        }

        /// <summary>
        /// Initialisiert die Instanz mit Standardeinstellungen.
        /// </summary>
        public VertCylPlotView(CylPlotViews views) : base(views) {
            Init();
        }

        private void Init() {
            // The default number of digits comes from NumberFormat.UnusedFractDigits. Its sign
            // also decides TrailingZeroes.
            _fract    = Drareno.Drawing.NumberFormat.UnusedFractDigits;
            _labAlign = HorAlign.Right;
            _labOffs  = 1f;
            _unitAttr = new UnitAttrib();
        }
        
        /// <summary>
        /// Gibt den Zustand der Nachkommastellen an.
        /// </summary>
        public bool TrailingZeroes {
            // A negative _fract means padding with zeros, and its absolute value gives the digit
            // count.
            get { return _fract < 0; }
        }

        /// <summary>
        /// Gibt die Anzahl nachkommastellen in der Skalenbeschriftung an.
        /// Ist  der Wert negativ, so wird es mit Nullen aufgefüllt.
        /// </summary>
        public int FractDigits {
            get { return _fract; }
            set {
                if (_fract != value) {
                    _fract = value;
                    FireChangedEvent();
                }
            }
        }

        /// <summary>
        /// Gibt die Ausrichtung der Skala an.
        /// </summary>
        public HorAlign BarAlign {
            get { return _barAlign; }
            set {
                if (_barAlign != value) {
                    _barAlign = value;
                    FireChangedEvent();
                }
            }
        }

        /// <summary>
        /// Gibt die Ausrichtung der Beschriftung an.
        /// </summary>
        public HorAlign LabelAlign {
            get { return _labAlign; }
            set {
                if (_labAlign != value) {
                    _labAlign = value;
                    FireChangedEvent();
                }
            }
        }

        /// <summary>
        /// Gibt den Zeichenabstand der Beschriftung zur Bezugsposition an.
        /// </summary>
        public float LabelOffset {
            get { return _labOffs; }
            set {
                if (_labOffs != value) {
                    _labOffs = value;
                    FireChangedEvent();
                }
            }
        }

        /// <summary>
        /// Gibt an, an welcher Stelle und welches Sonderzeichen für Einheiten
        /// der Postfix-Beschriftung in den Bachsenbeschriftungen angehängt wird.
        /// </summary>
        public UnitAttrib Unit {
            get { return _unitAttr; }
            set {
                _unitAttr.Set(value);
                FireChangedEvent();
            }
        }
        
        /// <summary>
        /// Formatiert den Text der Achsenbeschriftung.
        /// </summary>
        /// <param name="val">Der zu formatierende Wert.</param>
        /// <returns>Der formatierte Text.</returns>
        protected string FormatLabel(double val) {
            char  fillDigit = TrailingZeroes ? '0' : '#';
            // Example: _fract = -2 gives "0.00", so 1.5 becomes "1.50". _fract = 2 gives "0.##",
            // so 1.5 becomes "1.5". _fract = 0 gives "0.", which shows no decimals.
            string format   = "0." + new string(fillDigit, System.Math.Abs(_fract));
            // The invariant culture always uses a dot as the decimal separator, whatever the UI
            // locale.
            return val.ToString(format, CultureInfo.InvariantCulture);
        }
    }
}
