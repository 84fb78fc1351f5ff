using System.Drawing;

namespace Drareno.Drawing
{
	/// <summary>
	/// Interface IDrawable describes a drawable instance. 
	/// </summary>
	public interface IDrawable
	{
		void Draw(Graphics g);
		/// <summary>
		/// The context object is passed through to the implementation.
		/// </summary>
		void Draw(Graphics g, object context);
	}
}
