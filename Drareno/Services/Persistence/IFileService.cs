using System;
using System.IO;

namespace Drareno.Services.Persistence
{
	/// <summary>
	/// Files below the root directory of one service.
	/// </summary>
	public interface IFileService
	{
		String RootDirectory { get; }

		bool FileExists(String name);
		String GetPath(String name);

		/// <summary>
		/// null when the file does not exist.
		/// </summary>
		Stream GetInputStream(String name);
		Stream GetOutputStream(String name);
		Stream GetOutputStream(String name, bool append);
	}
}
