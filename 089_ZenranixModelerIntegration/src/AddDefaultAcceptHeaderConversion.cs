/*
 * Finds every consumed REST service in the project's source or protected modules that are not from
 * the app store, and gives each of its GET operations without an Accept header a default one.
 * FixIDs from the conversion base is then applied to each changed operation.
 */
using System;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration
{
	public class AddDefaultAcceptHeaderConversion : OneTimeConversionBase
	{
		public override string Name => "AddDefaultAcceptHeaderConversion";
		public override void Convert(Zenranix.Modeler.Core.IProject project)
		{
			project
				.GetModules(ModuleTypeFilter.SourceOrProtected, AppStoreModuleFilter.NotFromAppStore)
				.SelectMany(m => m.GetDocuments<ConsumedRestService>(true))
				.SelectMany(service => service.Operations)
				.Where(operation => operation.Method.HttpMethod == HttpMethod.Get && !operation.HasAcceptHeader)
				.ForEach(AddDefaultAcceptHeader);
		}

		private void AddDefaultAcceptHeader(RestOperation operation)
		{
			operation.AddDefaultAcceptHeader();
			// Runs after the header is added, so the operation it handles already includes the new
			// header.
			FixIDs(operation);
		}
	}
}
