namespace Zenranix.Modeler.Main.FileSystems
{
	using System;

	/// <summary>
	/// Flags value helps to indicate synchronization strategy. 
	/// It can be any combination of following options. Default synchronization will produce mode with all flags set to false.
	///
	/// 1. Headless - avoid any interactions with user.
	///     - pessimistic strategy - if it's not possible to sync without user interaction, just abort operation and do nothing
	///
	/// 2. Deploy - this option can be used to indicate that synchronization has been invoked to prepare for deployment
	///     - pessimistic strategy - synchronization of not fully loaded project by this mode can overwrite file system storage
	///     - synchronization for deploy should be done from the latest model version and should (in theory) contain all possible changes
	///
	/// 3. ProjectExport - the purpose of this is to export the whole project in the working copy into the version control.
	///                    As deploying, this mode also should ensure that latest changes are in the working copy.
	/// 
	/// 4. ModuleExport - the purpose of this is to export one or more modules from the working copy into the version control.
	/// </summary>
	[Flags]
	public enum SynchronizeMode
	{
		/// <summary>
		/// Normal is 0, meaning no flags are set. HasFlag(Normal) is therefore true for every
		/// value, so test for it by equality.
		/// </summary>
		Normal  = 0,
		/// <summary>
		/// Each flag is a distinct power of two, so the flags combine with OR. For example,
		/// Headless | Deploy is 3 and Deploy | ProjectExport is 6.
		/// </summary>
		Headless = 1,
		Deploy = 2,
		ProjectExport = 4,
		/// <summary>
		/// Adding a flag requires the next power of two, 16, to keep the bits independent.
		/// </summary>
		ModuleExport = 8,
	}
}
