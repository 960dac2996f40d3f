/*
 * Base for context menus that link a microflow to operations of versioned published services of
 * type T. FindOperations walks every module of the microflow's project, each T document in it,
 * that document's versioned services and their operations, and keeps the operations whose
 * microflow is this one. Publish asks for confirmation when such operations already exist, then
 * lets the user pick a T document and opens it focused on the microflow.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.View
{
	internal abstract class VersionedServiceOperationContextMenu<T> : ServiceOperationMicroflowContextMenu<PublishedOperation>
		where T : class, IPublishedServiceBase
	{
		protected override IEnumerable<PublishedOperation> FindOperations(IMicroflow microflow) =>
			microflow
			.GetProject()
			.GetModules(ModuleCategory.All)
			.SelectMany(module => module
				.GetDocuments<T>()
				.SelectMany(providedService => providedService
					.GetAllStorageObjects<VersionedService>())
					.SelectMany(versions => versions
						.Operations
						.Select(publishedOperation => new
						{
							versions,
							publishedOperation
						})))
			.Where(a => a.publishedOperation.Microflow == microflow)
			.Select(a => a.publishedOperation);

		protected override void Publish(IMicroflow microflow)
		{
			// Answering yes goes on to the document picker; answering no returns without
			// publishing.
			if (FindOperations(microflow).Any())
				if (Zenranix.Modeler.Utility.Dialogs.AskQuestion(string.Format("{0} is already published as {1}. Do you wish to publish it as a different {2} as well?", Description.TypeAndName(microflow), AnOperationTypeDescription, OperationTypeDescription))) { }
				else return;

			var selected = CommonSelectors.SelectDocument<T>(microflow, null, false);
			if (selected.HasValue)
				DocumentUtil.Edit(selected.Value, new FocusInfo(microflow));
		}

		protected override string GetDescription(PublishedOperation operation)
		{
			return operation.Name;
		}

		protected override void Edit(PublishedOperation operation)
		{
			DocumentUtil.Edit(operation.GetDocument(), new FocusInfo(operation));
		}
	}
}
