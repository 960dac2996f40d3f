using System.Collections.Generic;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.CallableDocument;

namespace Zenranix.Modeler.WebUI.Pages
{
	/// <summary>
	/// A form callable with parameters. AddParameterFor adds one for an entity; preferredName may
	/// be null, and the resulting name is left to the implementation. RemoveParameters drops every
	/// parameter for which the predicate returns true.
	/// </summary>
	public interface ICallableForm : ICallableDocument
	{
		/// <summary>
		/// Gets the parameters.
		/// </summary>
		IEnumerable<IFormParameter> Parameters { get; }

		/// <summary>
		/// Adds a parameter for the entity.
		/// </summary>
		IFormParameter AddParameterFor(EntityIdentifier entityId, string? preferredName = null);

		/// <summary>
		/// Remove parameters according to the predicate.
		/// </summary>
		void RemoveParameters(System.Func<IFormParameter, bool> predicate);
	}
}
