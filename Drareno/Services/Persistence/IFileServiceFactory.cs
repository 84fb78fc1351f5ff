using System;

namespace Drareno.Services.Persistence
{
	/// <summary>
	/// Creates the file services of the per-user and the shared directories.
	/// </summary>
	public interface IFileServiceFactory : IService
	{
		String UserDirectory { get; }
		String CommonDirectory { get; }

		IFileService CreateUserFileService(Object service);
		IFileService CreateUserFileService(Object service, String prefix);
		IFileService CreateCommonFileService(Object service);
		IFileService CreateCommonFileService(Object service, String prefix);
	}
}
