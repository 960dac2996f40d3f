using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.CallableDocument
{
	/// <summary>
	/// A parameter of a document that can be called (a microflow, nanoflow, rule, page or snippet
	/// parameter): callers map an argument to it by name and check the argument against Type.
	/// </summary>
	public interface ICallableDocumentParameter : IIdentifiable
	{
		DataType Type { get; }

		/// <summary>
		/// A call that leaves a required parameter unmapped needs its arguments refreshed.
		/// </summary>
		bool IsRequired { get; }
	}
}
