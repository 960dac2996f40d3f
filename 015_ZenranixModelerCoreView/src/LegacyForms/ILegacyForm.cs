/*
 * Puts legacy dialogs behind a ShowDialog that returns a bool. The factory builds the form for new
 * access rules and the form for editing an index.
 */
using System.Collections.Generic;
using Zenranix.Modeler.DomainModels;
using Index = Zenranix.Modeler.DomainModels.Index;

namespace Zenranix.Modeler.Core.View.LegacyForms
{
	internal interface ILegacyForm
	{
		bool ShowDialog();
	}

	internal interface ILegacyFormFactory
	{
		ILegacyForm CreateNewAccessRulesForm(IModule documentContainer, List<AccessRule> newRules);
		ILegacyForm CreateEditIndexForm(Index index, bool isNew);
	}
}
