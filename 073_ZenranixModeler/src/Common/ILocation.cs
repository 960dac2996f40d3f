#nullable enable

using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Common
{
	/// <summary>
	/// Represents locations in a project (module, document, element).
	/// </summary>
	public interface ILocation
	{
		/// <summary>
		/// Opens the document and selects the element.
		/// Will throw an exception if the location cannot be found or shown.
		/// </summary>
		void GoTo();

		/// <summary>
		/// The module (folder model) that this location is in.
		/// </summary>
		IModule GetModule();

		/// <summary>
		/// Readable representation of the module.
		/// </summary>
		string GetModuleText();

		/// <summary>
		/// Readable representation of the element.
		/// </summary>
		string GetElementText();

		/// <summary>
		/// Readable representation of the document.
		/// </summary>
		string GetDocumentText();

		/// <summary>
		/// Whether the location is flagged as coming from the app store.
		/// </summary>
		bool FromAppStore { get; }
	}
}
