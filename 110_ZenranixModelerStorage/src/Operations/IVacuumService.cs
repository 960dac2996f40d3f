namespace Zenranix.Modeler.Storage.Operations
{
	/// <summary>
	/// <see href="https://sqlite.org/lang_vacuum.html">SQlite vacuum</see> an existing file.
	/// </summary>
	public interface IVacuumService
	{
		/// <summary>
		/// Vacuum the specified file.
		/// </summary>
		/// <param name="filePath">The full file path.</param>
		void Vacuum(string filePath);
	}
}
