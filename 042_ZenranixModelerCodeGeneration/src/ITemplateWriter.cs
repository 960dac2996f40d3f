namespace Zenranix.Modeler.CodeGeneration
{
	/// <summary>
	/// Fills a code template (mustache syntax) with the properties of a data object.
	/// </summary>
	public interface ITemplateWriter
	{
		string FillTemplate(object data, string template);

		/// <summary>
		/// Fills the template and writes the result to the file; the directory must exist.
		/// </summary>
		void WriteTemplate(string filePath, object data, string template);
	}
}
