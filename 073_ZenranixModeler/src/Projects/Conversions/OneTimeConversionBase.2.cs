using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Projects.Conversions
{
	/// <summary>
	/// Base for one-time conversions. Convert(project, mode) records the mode before running the
	/// subclass's Convert, and FixIDs passes the conversion's Name with a root object to a
	/// per-instance deterministic ID fixer.
	/// </summary>
	public abstract class OneTimeConversionBase : IOneTimeConversion
	{
		readonly DeterministicIDFixer idFixer = new DeterministicIDFixer(Database.TypeCache);

		public abstract string Name { get; }

		public void Convert(Core.IProject project, ConversionMode mode)
		{
			Mode = mode;
			Convert(project);
		}

		public abstract void Convert(Core.IProject project);

		/// <summary>
		/// Holds the mode passed to the most recent Convert(project, mode) call.
		/// </summary>
		protected ConversionMode Mode { get; private set; }

		protected void FixIDs(IStorageObject root)
		{
			idFixer.FixIDs(Name, root);
		}
	}
}
