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
		Angle,
		Unknown = None, Unused = None,
		/// <summary>
		/// The spellings of UnitAttrib, joined by how it formats them: Decimal (its default,
		/// written as Partial) is mantissa*10**exp, Exponential "E", FortranExponential "F",
		/// GeneralFloat "G".
		/// </summary>
		Decimal = Fortran, Partial = Fortran, Exponential = Scientific,
		FortranExponential = Fixpoint, GeneralFloat = General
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
