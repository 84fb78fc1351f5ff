namespace ICSharpCode.SharpZipLib.Zip
{
	/// <summary>
	/// Compression method.
	/// </summary>
	/// <exclude/>
	public enum CompressionMethod 
	{
		/// <summary>
		/// Compression method for uncompressed storage.
		/// </summary>
		Stored  = 0,
		/// <summary>
		/// Compression method based on deflating.
		/// </summary>
		Deflated = 8,
	}
}
