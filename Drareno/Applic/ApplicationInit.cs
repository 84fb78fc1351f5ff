namespace Drareno.Applic
{
	/// <summary>
	/// Run by ApplicationStarter on the new UI thread before its message loop starts.
	/// </summary>
	public delegate void ApplicationInit();
}
