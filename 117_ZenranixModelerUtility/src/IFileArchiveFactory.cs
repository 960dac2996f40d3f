namespace Zenranix.Modeler.Utility
{
	/// <summary>
	/// Creates instances of <see cref="IFileArchive"/>.
	/// </summary>
	public interface IFileArchiveFactory
	{
		/// <summary>
		/// Each call returns a new archive. The archive is IDisposable, so the caller owns it and
		/// disposes it.
		/// </summary>
		IFileArchive CreateArchive();
	}
}
