namespace Drareno.Services.Drawing
{
	/// <summary>
	/// ISynchoronizable marks Services, that should be Lockable
	///  All Services that inherit IEnvService are ISynchronizable
	/// </summary>
	public interface ISynchronizable
	{
		/// <summary>
		/// Object to lock on; Lock and Unlock should be called in pairs.
		/// </summary>
		object SyncRoot { get; }
		void Lock();
		void Unlock();
	}
}
