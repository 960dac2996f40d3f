namespace Zenranix.Modeler.CodeGeneration
{
	/// <summary>
	/// Writes a generated source file, leaving it untouched when it already holds that content.
	/// </summary>
	public interface IFileUpdater
	{
		void UpdateFile(string filePath, string contents);
	}
}
