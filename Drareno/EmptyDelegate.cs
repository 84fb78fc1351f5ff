namespace Drareno
{
	/// <summary>
	/// A call without arguments and result, e.g. for Control.Invoke.
	/// </summary>
	public delegate void EmptyDelegate();
}
