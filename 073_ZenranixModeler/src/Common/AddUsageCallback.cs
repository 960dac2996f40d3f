using System;

namespace Zenranix.Modeler.Common
{
	/// <summary>
	/// Handed to IHasUsages.CollectUsages: reports one usage of the given identifier by origin. The
	/// property name may also be given lazily; a usage whose isActuallyUsed answers false is not
	/// counted. isRelevantToUser and needsModuleRoles are passed on to the Usage.
	/// </summary>
	public delegate void AddUsageCallback(IDocumentObject origin, IIdentifier identifier, string propertyName = "", Func<string> getPropertyName = null, Func<bool> isActuallyUsed = null, bool isRelevantToUser = true, bool needsModuleRoles = false);
}
