namespace Drareno.Drawing.Design
{
	/// <summary>
	/// Summary description for FilterMode.
	/// </summary>
	public enum FilterMode
	{
		/// <summary>
		/// Selects no filtering, or including or excluding matches.
		/// </summary>
		None,
		Positive,
		Negative
	}

}
