namespace Drareno.Services
{
	/// <summary>
	/// State of the view of a service application.
	/// </summary>
	public enum ViewState
	{
		None,
		Start,
		Stop
	}
}
