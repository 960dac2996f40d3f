/*
 * Registers quick-fix actions on a RestOperation for merging duplicate parameters, renaming a
 * parameter usage to the declared spelling, and adding a missing parameter. Each method only
 * registers a localized action with the task registry; the model changes happen when that action
 * is invoked. Merging and renaming run inside a document update created by the updater factory for
 * the operation's project, while adding runs through UndoManager.Do on the operation.
 */
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using System.Linq;
using System.Collections.Generic;
using static Zenranix.Modeler.Internationalization.Localizations;

namespace Zenranix.Modeler.Integration
{
	public static class RestParameterModifier
	{
		/// <summary>
		/// duplicates.Key is the name that survives; duplicates.Value lists the colliding
		/// parameters, of which all but the first are merged away.
		/// </summary>
		public static void MergeDuplicateParametersTask(this RestOperation operation, ITaskRegistry taskRegistry, IUpdaterFactory updaterFactory, KeyValuePair<string, IEnumerable<IRestParameter>> duplicates)
		{
			taskRegistry.RegisterAction(Zenranix.Modeler.Internationalization.Localizations.I18n("Merge duplicate parameter(s) to '{0}'", duplicates.Key), delegate () {
				updaterFactory.Create(operation.GetProject()).UpdateDocument(operation.GetDocument(), "merge duplicate parameter(s)", delegate () {
					MergeDuplicateParameters(operation, duplicates, operation.Parameters);
				}, null);
			});
		}

		public static void RenameParameterUsageTask(this RestOperation operation, ITaskRegistry taskRegistry, IUpdaterFactory updaterFactory, IHasParameters parameterUsage, string oldName)
		{
			// The declared name is looked up case-insensitively before registering, so "userid" is
			// renamed to a declared "UserId"; First throws if no parameter matches oldName.
			string newName = operation.Parameters.First(p => p.Name.EqualsIgnoreCase(oldName)).Name;
			taskRegistry.RegisterAction(Zenranix.Modeler.Internationalization.Localizations.I18n("Rename parameter with '{0}'", newName), delegate () {
				updaterFactory.Create(operation.GetProject()).UpdateDocument(operation.GetDocument(), "rename parameter", delegate () {
					parameterUsage.RenameParameter(oldName, newName);
				}, null);
			});
		}

		private static void MergeDuplicateParameters(RestOperation operation, KeyValuePair<string, IEnumerable<IRestParameter>> duplicates, IList<OperationParameter> parameters)
		{
			// Usages are gathered once, before any parameter is removed.
			var parameterUsages = operation.GetAllStorageObjects<IHasParameters>();
			// The first duplicate is kept; with three entries, two are removed and their names
			// renamed to the key in every usage.
			var profoundParameters = duplicates.Value.Skip(1);
			profoundParameters.ForEach(delegate (IRestParameter parameter)
			{
				parameters.Remove(parameter as OperationParameter);
				parameterUsages.ForEach(pu => pu.RenameParameter(parameter.Name, duplicates.Key));
			});
		}

		public static void AddParameterTask(this RestOperation operation, ITaskRegistry taskRegistry, IUpdaterFactory updaterFactory, string parameterName)
		{
			taskRegistry.RegisterAction(Zenranix.Modeler.Internationalization.Localizations.I18n("Add parameter '{0}'", parameterName), delegate () {
				UndoManager.Do(operation, "Add parameter", () => {
					operation.AddParameters(new[] { parameterName });
				});
			});
		}
	}
}
