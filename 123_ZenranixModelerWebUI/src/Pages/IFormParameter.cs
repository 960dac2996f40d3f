using System.Collections.Generic;
using Zenranix.Modeler.CallableDocument;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Widgets;

namespace Zenranix.Modeler.WebUI.Pages
{
	/// <summary>
	/// Parameter of a callable form. Type should stay within GetAllowedParameterTypes; Form is the
	/// owning form.
	/// </summary>
	public interface IFormParameter : ICallableDocumentParameter, INamedElement
	{
		/// <summary>
		/// Gets or sets the data type.
		/// </summary>
		DataType Type { get; set; }

		/// <summary>
		/// Gets the allowed data types.
		/// </summary>
		IEnumerable<DataTypeKind> GetAllowedParameterTypes();

		/// <summary>
		/// The parent form.
		/// </summary>
		ICallableForm Form { get; }
	}
}
