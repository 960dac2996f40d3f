/*
 * Declares a container of access rules that can be traced to an entity and that reports whether
 * its rules and their XPath constraints may be edited.
 */
#nullable disable
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.DomainModels
{ 
	public interface IAccessRuleContainer : IDocumentObject, IUndoManagerProvider, IStorageObject, IHelpPageNameProvider, IHasContext, Zenranix.ModelSDK.Structures.IElement
	{
		IEntity GetEntity();
		/// <summary>
		/// The rules are a mutable IList, and the two flags below are separate: one covers the
		/// rules and the other their XPath constraints.
		/// </summary>
		IList<AccessRule> AccessRules { get; }
		bool AreAccessRulesEditable { get; }
		bool AreAccessRuleXPathConstraintsEditable { get; }
	}
}
