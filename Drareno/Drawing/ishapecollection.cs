/*
 * Drawable list of shapes with indexers that look up a shape at x, y, optionally limited to a
 * Type.
 */
using System;
using System.Collections;
using System.Drawing.Drawing2D;

namespace Drareno.Drawing
{	
	/// <summary>
	/// Zusammenfassung für IShapeCollection.
	/// </summary>
	public interface IShapeCollection : IList, IDrawable
	{
		IShape this [float x, float y] { get; }
		IShape this [float x, float y, Type t] { get; }
	}

	
}
