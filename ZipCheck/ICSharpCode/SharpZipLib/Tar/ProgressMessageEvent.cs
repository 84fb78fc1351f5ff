namespace ICSharpCode.SharpZipLib.Tar
{
	/// <summary>
	/// Used for the ProgressMessageEvent.
	/// </summary>
	public delegate void ProgressMessageHandler(TarArchive archive, string message);
}
