using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Drareno.Controls
{
	/// <summary>
	/// The window calls the MagicTextBox draws its frame with. user32 is not there outside
	/// Windows, so these stand-ins do the same through WinForms and System.Drawing.
	/// </summary>
	public class WinShell
	{
		public struct RECT
		{
			public int left;
			public int top;
			public int right;
			public int bottom;
		}

		public class WindowsAPI
		{
			// device context -> the Graphics it came from, until ReleaseDC
			private static Hashtable _graphics = new Hashtable();

			/// <summary>
			/// Screen rectangle of the window, frame included.
			/// </summary>
			public static bool GetWindowRect(IntPtr hWnd, ref RECT rect)
			{
				Control c = Control.FromHandle(hWnd);
				if (c == null)
					return false;

				Rectangle r = c.Parent != null ? c.Parent.RectangleToScreen(c.Bounds) : c.Bounds;
				rect.left = r.Left;
				rect.top = r.Top;
				rect.right = r.Right;
				rect.bottom = r.Bottom;
				return true;
			}

			/// <summary>
			/// A device context to draw on the window; give it back with ReleaseDC.
			/// </summary>
			public static IntPtr GetWindowDC(IntPtr hWnd)
			{
				Graphics g = Graphics.FromHwnd(hWnd);
				IntPtr dc = g.GetHdc();
				lock (_graphics)
				{
					_graphics[dc] = g;
				}
				return dc;
			}

			public static int ReleaseDC(IntPtr hWnd, IntPtr hDC)
			{
				Graphics g;
				lock (_graphics)
				{
					g = _graphics[hDC] as Graphics;
					_graphics.Remove(hDC);
				}
				if (g == null)
					return 0;

				g.ReleaseHdc(hDC);
				g.Dispose();
				return 1;
			}

			private WindowsAPI()
			{
			}
		}

		private WinShell()
		{
		}
	}
}
