using System;

namespace ICSharpCode.SharpZipLib
{
	/// <summary>
	/// This Exception is thrown when a Zip method is called in a incorrect state.
	/// </summary>
	public class ZipException : Exception
	{

		/// <summary>
		/// Initialise a new instance of <see cref="ZipException">ZipException</see>
		/// </summary>
		public ZipException()
		{
		}

		/// <summary>
		/// Initialise a new instance of ZipException with its message string.
		/// </summary>
		/// <param name="msg">A <see cref="string"/> that describes the error.</param>
		public ZipException(string msg) : base(msg)
		{
		}
	}
}
