using System.ComponentModel;
using System.Drawing;

namespace Drareno.Drawing
{
	/// <remarks>
	/// Interface scaled Drawable was developed to combine a normal Drawable
	///  with a scaling instance.
	/// </remarks>
	[TypeConverter(typeof(ExpandableObjectConverter))]public interface IScaledDrawable
	{
		/// <summary>
		/// Reports the smallest size the drawing needs, so callers can choose width and height.
		/// </summary>
		SizeF GetMinimumSize(Graphics g, object context);
		void Draw(Graphics g, float width, float height);
		/// <summary>
		/// Width and height give the target area the drawing is scaled into.
		/// </summary>
		void Draw(Graphics g, float width, float height, object context);
	}
}
