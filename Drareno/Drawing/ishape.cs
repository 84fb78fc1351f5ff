/*
 * Base shape contract: position X, Y, angle Phi, brush, pen and shadow offset, plus scale, move,
 * rotate and grid alignment; ExpandableObjectConverter lets property grids expand it.
 */
using System.Drawing;
using System.ComponentModel;

namespace Drareno.Drawing
{
	/// <summary>
	/// Zusammenfassung für IShape.
	/// </summary>

	[TypeConverter(typeof(ExpandableObjectConverter))]
	public interface IShape : IDrawable, Drareno.Alias.IAlias
	{
		string DefaultName{ get; }

		float X {get; set;}
		float Y {get; set;}
		float Phi {get;set;}
		Brush Brush {get; set;}
		Pen Pen {get; set;}
		float ShadowOffset {get; set;}
		
		void Scale(float factor);
		void Move(float dx, float dy);
		void Rotate(float angle);
		void GridAlign(float gridSize, bool alignPos, bool alignSize);
	}
}
