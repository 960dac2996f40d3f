/*
 * Shortens the message name of each operation implementation in business event services to the
 * part after its last dot. Convert(IProject) collects the services from the source modules, then
 * hands each one to the per-service overload and each operation to the per-operation overload.
 */
using System;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.BusinessEvents.Model;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;

namespace Zenranix.Modeler.BusinessEvents.Conversions
{
	public class ConvertBusinessEventsImplementationTrimPrefix : OneTimeConversionBase
	{
		public override string Name
		{
			get { return "ConvertBusinessEventsImplementationTrimPrefix"; }
		}

		public override void Convert(IProject project)
		{
			project.GetModules(ModuleTypeFilter.Source, AppStoreModuleFilter.Both).ToList()
					.SelectMany(m => m.GetDocuments<BusinessEventService>(true))
					.ForEach(Convert);
		}

		private static void Convert(BusinessEventService businessEventService)
		{
			// Services with a null or empty Document are skipped along with all their operations.
			if (string.IsNullOrEmpty(businessEventService.Document)) return;
			businessEventService.OperationImplementations.ForEach(Convert);
		}

		private static void Convert(ServiceOperation serviceOperation)
		{
			if (!serviceOperation.MessageName.Contains(".")) return;
			// Example: "Orders.OrderCreated" becomes "OrderCreated" and "a.b.c" becomes "c"; a
			// name ending in a dot becomes an empty string.
			serviceOperation.MessageName = serviceOperation.MessageName.Split(new[] { "." }, StringSplitOptions.None).Last();
		}
	}
}
