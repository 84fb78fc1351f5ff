namespace ICSharpCode.SharpZipLib.Checksums {
	/// <summary>
	/// Interface to compute a data checksum.
	/// </summary>
	public interface IChecksum
	{
		
		/// <returns>
		/// the data checksum computed so far.
		/// </returns>
		long Value {
			// Only the bytes added since the last Reset count towards this value.
			get;
		}
		
		/// <summary>
		/// Resets the data checksum as if no update was ever called.
		/// </summary>
		void Reset();
		
		/// <summary>
		/// Adds one byte to the data checksum.
		/// </summary>
		/// <param name="bval">
		/// the data value to add.  The high byte of the int is ignored.
		/// </param>
		void Update(int bval);


		/// <summary>
		/// Updates the data checksum with the bytes taken from
		/// the array.
		/// </summary>
		/// <param name="buffer">
		/// buffer an array of bytes
		/// </param>
		void Update(byte[] buffer);
		
		/// <summary>
		/// Adds the byte array to the data checksum.
		/// </summary>
		/// <param name="buf">
		/// the buffer which contains the data
		/// </param>
		/// <param name="off">
		/// the offset in the buffer where the data starts
		/// </param>
		/// <param name="len">
		/// the length of the data
		/// </param>
		void Update(byte[] buf, int off, int len);
	}
}
