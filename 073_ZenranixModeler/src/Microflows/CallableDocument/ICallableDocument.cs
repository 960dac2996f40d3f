using System.Collections.Generic;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.CallableDocument
{
	/// <summary>
	/// A document that other documents call with arguments for its parameters.
	/// </summary>
	public interface ICallableDocument : IDocument, IIdentifiable
	{
		IEnumerable<ICallableDocumentParameter> GetParameters();

		DataType ReturnType { get; }
	}

	/// <summary>
	/// Typed form: GetParameters gives the document's own parameter type.
	/// </summary>
	public interface ICallableDocument<TParameter> : ICallableDocument
	{
		new IList<TParameter> GetParameters();
	}
}
