namespace Drareno.Drawing
{
	#region NumberStyle

	public enum NumberStyle
	{
		None = 0,
		Fortran,
		Scientific,
		Fixpoint,
		General,
		Angle
	}

	public interface INumberFormat
	{
		NumberStyle NumberStyle { get; set; }
		/// <summary>
		/// Number of digits after the decimal point.
		/// </summary>
		int FractDigits { get; set; }
	}
	#endregion
}
