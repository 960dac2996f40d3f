/*
 * Contracts for model elements that hold condition settings, and for views that show such an
 * element and start editing its condition.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.WebUI.Forms.ConditionSettingss
{
	public interface IConditionSettingsContainer : IDocumentObject, IUndoManagerProvider, IStorageObject, IHelpPageNameProvider, IHasContext
	{
		ConditionType ConditionType { get; }

		/// <summary>
		/// This is a Flags value, so one container may allow several settings at once.
		/// </summary>
		AllowedConditionSettings AllowedConditionSettings { get; }

		ConditionSettings ConditionSettings { get; set; }

		IEntity FindConditionEntity();
	}

	public interface IConditionSettingsContainerView
	{
		IConditionSettingsContainer Element { get; }

		void EditCondition();
	}
}
