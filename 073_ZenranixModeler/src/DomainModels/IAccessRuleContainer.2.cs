/*
 * Contract for a stored document object with an undo manager and a context. It holds an entity's
 * list of access rules and reports separately whether the rules and their XPath constraints may be
 * edited.
 */
using Zenranix.Modeler.Undo;
namespace Zenranix.Modeler.DomainModels
{
	using System.Collections.Generic;

	using Zenranix.Modeler.Common;
	using Zenranix.Modeler.Security;
	using Zenranix.Modeler.Utility;
	using Zenranix.Modeler.Gateway;

	/// <summary>
	/// Interface IAccessRuleContainer
	///</summary>
	public interface IAccessRuleContainer
		:
			IDocumentObject,
			IUndoManagerProvider,
			Zenranix.Modeler.Storage.IStorageObject,
			Zenranix.Modeler.Common.IHelpPageNameProvider,
			Zenranix.Modeler.Projects.IHasContext,
			Zenranix.ModelSDK.Structures.IElement

	{
		/// <summary>
		/// A method rather than a property, so implementations can look the entity up when asked.
		/// </summary>
		IEntity GetEntity();

		/// <summary>
		/// Gets the access rules.
		/// </summary>
		/// <value>The access rules.</value>
		IList<AccessRule> AccessRules
		{
			get;
		}
		/// <summary>
		/// This is separate from the XPath flag, so rules can be editable while their constraints
		/// stay locked.
		/// </summary>
		bool AreAccessRulesEditable
		{
			get;
		}

		bool AreAccessRuleXPathConstraintsEditable
		{
			get;
		}
	}
}
