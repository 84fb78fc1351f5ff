/*
 * Declares a keyed environment service that maps values to keys and back, enumerates both, and can
 * be locked, serialized to XML and enumerated. Color, pen and brush services build on it, each
 * adding lookup by name and by index, fixed named entries, name conversion and Set overloads that
 * register an entry from an object or from string parts.
 */
using System.Collections;
using System.Drawing;

using Drareno.Services;
using Drareno.Services.Serial;

namespace Drareno.Services.Drawing
{
	/// <summary>
	/// Interface of a keyed environment service
	/// </summary>
	public interface IEnvService: IService, ISynchronizable, IXmlSerializable, IEnumerable
	{
		/// <summary>
		/// GetKey returns a string key, while GetValue accepts any object as the key.
		/// </summary>
		string GetKey(object val);
		object GetValue(object key);
		IEnumerable GetKeyList();
		IEnumerable GetValueList();
	}


	/// <summary>
	/// Interface basic Service
	/// </summary>
	public interface IColorService: IEnvService
	{
		Color this[string name] {get; set;}
		/// <summary>
		/// Integer indexers address the IndexCount indexed entries, apart from lookup by name.
		/// </summary>
		Color this[int index] {get; set;}
		Color Default {get;}
		Color Empty {get;}
		Color Orchid {get;}
		Color White {get;}
		Color Black {get;}
		Color Red {get;}
		Color Green {get;}
		Color Blue {get;}
		Color Yellow {get;}
		Color Orange {get;}
		Color GreenYellow {get;}
		Color Cyan {get;}

		int IndexCount {get;}
		IEnumerable IndexedColors { get; }
		/// <summary>
		/// GetByIndex returns the name at an index, not the color.
		/// </summary>
		string GetByIndex(int index);
		string ToName(Color name);
		Color FromName(string name);
		Color Get(string name);
		Color Get(int index);
		void Set(string name, string desc);
		void Set(string name, Color alias);
	}


	/// <summary>
	/// Interface basic Service
	/// </summary>
	public interface IPenService: IEnvService
	{
		Pen this[string name] {get; set;}
		Pen this[int index] {get; set;}
		int IndexCount {get;}
		Pen Empty {get;}
		Pen Default {get;}
		Pen Orchid {get;}
		Pen White {get;}
		Pen Black {get;}
		Pen Red {get;}
		Pen Green {get;}
		Pen Blue {get;}
		Pen Yellow {get;}
		Pen Orange {get;}
		Pen GreenYellow {get;}
		Pen Cyan {get;}
		Pen GridPen {get;}

		string ToName(Pen pen);
		Pen FromName(string name);
		Pen Get(Pen pen);
		Pen Get(string name);
		Pen Get(int index);
		/// <summary>
		/// Builds a pen from textual parts (color, width, dash and alignment) instead of a Pen
		/// object.
		/// </summary>
		void Set(string name, string color, float width, string dash, string align);
		void Set(string name, Pen pen);
	}


	/// <summary>
	/// Library of Rectangle for color indexing scale bar, etc.
	/// </summary>
	public interface IBrushService: IEnvService
	{
		Brush this[int index] {get; set;}
		Brush this[string name] {get; set;}
		
		int IndexCount {get;}
		Brush Empty {get;}
		Brush Orchid {get;}
		Brush White {get;}
		Brush Black {get;}
		Brush Red {get;}
		Brush Green {get;}
		Brush Blue {get;}
		Brush Yellow {get;}
		Brush Orange {get;}
		Brush GreenYellow {get;}
		Brush Cyan {get;}
		Brush Hill {get;}
		Brush Valley {get;}
		Brush Gradient {get;}

		string ToName(Brush b);
		Brush FromName(string name);
		Brush Get(Brush brush);
		Brush Get(string name);
		Brush Get(int index);
		void Set(string name, Brush brush);
		void SetSolid(string name, string col);
		void SetHatch(string name, string style, string fore, string back);
		/// <summary>
		/// A gradient is given by bounds, start and end colors as strings, an angle and a wrap
		/// mode.
		/// </summary>
		void SetGradient(string name, RectangleF bounds, string start, string end, float angle, string wrap);
		void SetTexture(string name, string texture, float scale, string wrap);
	}
}
