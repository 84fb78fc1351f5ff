/*
 * Maps a key in [-1, 1] to a color by linear interpolation on each channel, alpha included: 0
 * gives Base, 1 gives Bright and -1 gives Dark. Init caches the per-channel differences from Base
 * to Bright in the _db fields and from Base to Dark in the _dd fields. Every setter and Set
 * overload calls Init after changing a color, so the cache always matches the three colors.
 */
using System;
using System.Drawing;
using Drareno.Util;

namespace Drareno.Drawing
{
	public class ColorRange : IColorTable
	{
		private Color _base;
		private Color _bright;
		private Color _dark;

		private int _dbRed;
		private int _dbGreen;
		private int _dbBlue;
		private int _dbAlpha;

		private int _ddRed;
		private int _ddGreen;
		private int _ddBlue;
		private int _ddAlpha;

		public ColorRange()
		{
			_base = Color.DarkGoldenrod;
			_bright = Color.White;
			_dark = Color.Black;
			Init();
		}

		public ColorRange(Color f, Color b, Color d)
		{
			_base = f;
			_bright = b;
			_dark = d;
			Init();
		}


		public Color Base
		{
			get { return _base; }
			set
			{
				_base = value;
				Init();
			}
		}
		
		public Color Bright
		{
			get { return _bright; }
			set
			{
				_bright = value;
				Init();
			}
		}
		
		public Color Dark
		{
			get { return _dark; }
			set
			{
				_dark = value;
				Init();
			}
		}
		
		/// <summary>
		/// Keys outside the range are clamped first. Example: with Base R 100 and Bright R 255, key
		/// 0.5 gives 100 + 155 * 0.5 = 177.5, truncated to 177; with Dark R 0, key -0.5 gives 100 -
		/// 100 * 0.5 = 50. Each result lies between two byte values, so FromArgb receives valid
		/// channels.
		/// </summary>
		public Color GetColor(double key)
		{
			key = System.Math.Min(System.Math.Max(key, -1.0), 1.0);

			int a, r, g, b;
			if (key > 0)
			{
				r = (int)(_base.R + _dbRed * key);
				g = (int)(_base.G + _dbGreen * key);
				b = (int)(_base.B + _dbBlue * key);
				a = (int)(_base.A + this._dbAlpha * key);
			}
			else
			{
				// Key 0 also lands in this branch and yields Base unchanged.
				key = -key;
				r = (int)(_base.R + _ddRed * key);
				g = (int)(_base.G + _ddGreen * key);
				b = (int)(_base.B + _ddBlue * key);
				a = (int)(_base.A + _ddAlpha * key);
			}
			
			return Color.FromArgb(a, r, g, b);
		}

		private void Init()
		{
			_dbRed = (int)_bright.R - (int)_base.R;
			_dbGreen = (int)_bright.G - (int)_base.G;
			_dbBlue = (int)_bright.B - (int)_base.B;
			_dbAlpha = (int)_bright.A - (int)_base.A;

			_ddRed = (int)_dark.R - (int)_base.R;
			_ddGreen = (int)_dark.G - (int)_base.G;
			_ddBlue = (int)_dark.B - (int)_base.B;
			_ddAlpha = (int)_dark.A - (int)_base.A;
		}

		public void Set(ColorRange s)
		{
			// A null source is ignored.
			if (s != null)
			{
				_base = s._base;
				_bright = s._bright;
				_dark = s._dark;
				Init();
			}
		}

		public void Set(Color bas, Color bright, Color dark)
		{
			_base = bas;
			_bright = bright;
			_dark = dark;
			Init();
		}

		public override string ToString()
		{
			return "[ColorRange] " + _base.Name + ", " + _bright.Name + ", " + _dark.Name;
		}
	}
}
