/*
 * Frame contract: a named, bordered rectangle that can nest under a Parent, holds Shapes, raises
 * Changed and Disposed, and reaches its page through IPageRef.
 */
using System.Drawing;

using Drareno.Alias;
using Drareno.Plotting;
using System.Xml.Serialization;

using XmlElem=System.Xml.XmlElement;


namespace Drareno.Drawing 
{
	//
	// IFrame
	//

	/// <summary>
	/// Zusammenfassung für Frame.
	/// </summary>

	public interface IFrame : IPageRef, IBorderRect
	{
		event FrameEventHandler Changed;
		event FrameEventHandler Disposed;


		string           Name {get; set; }
		string           FullName {get; }
		IFrame           Parent {get; set; } 
		bool             Locked {get; set;}
		bool             Clip {get; set; }

		BorderMode       BorderMode {get; set;}

		Padding          Padding {get; }
		Spacing          Spacing {get; }		
		float            Left {get;}
		float            Right {get;}
		float            Top {get;}
		float            Bottom {get;}
		SizeF            ClientSize {get; }
		IShapeCollection Shapes {get; }
		bool             IsDisposed {get;  }

		IFullAlignable   Alignment {get; set;}

		void Sync();
		/// <summary>
		/// Both conversions rewrite the passed x and y in place rather than returning a point.
		/// </summary>
		void ToPageCoord(ref double x, ref double y);
		void FromPageCoord(ref double x, ref double y);
		IFrame FindFrame(string path);
	}
}
