namespace Drareno.Drawing 
{
	/// <summary>
	/// Zusammenfassung für IBorderRect.
	/// </summary>
	public interface IBorderRect : IRect
	{
		/// <summary>
		/// Border drawing; BorderRadius gives the corner rounding.
		/// </summary>
		BorderStyle BorderStyle {get; set;}
		float       BorderRadius {get; set;} 
	}
}
