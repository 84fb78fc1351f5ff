namespace Drareno.Resources
{
	/// <summary>
	/// The answer to the question what to do with a resource file that is already installed.
	/// </summary>
	public enum ButtonState
	{
		Overwrite,
		Merge,
		Skip,
		Cancel
	}

	/// <summary>
	/// Raised by an IRscDialog when it has answered.
	/// </summary>
	public delegate void ButtonPressedHandler(ButtonState state);

	/// <summary>
	/// The dialog an archive install (RscUtil.InstallArchive) asks for every file of the archive
	/// that exists already. While the answer buttons are enabled the install waits for
	/// ButtonPressed.
	/// </summary>
	public interface IRscDialog
	{
		event ButtonPressedHandler ButtonPressed;

		/// <summary>
		/// Name of the archive entry being installed.
		/// </summary>
		string FileName { set; }

		/// <summary>
		/// Set to true when the dialog must answer for FileName.
		/// </summary>
		bool EnableButtons { set; }

		/// <summary>
		/// The last answer holds for all the files that follow.
		/// </summary>
		bool ApplyToAll { get; set; }

		void Show();
		void Hide();

		/// <summary>
		/// The install has ended.
		/// </summary>
		void Cancel();
	}
}
