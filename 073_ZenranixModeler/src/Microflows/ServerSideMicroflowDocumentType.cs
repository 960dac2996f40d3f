/*
 * Document type base for server-side microflows that decides whether a running project may take
 * changed documents in place. It gathers the IDs of the after-startup and before-shutdown
 * microflows and of every server-side microflow reachable from them through usages. The update is
 * refused when any changed document ID is among them. If neither hook is set, the set stays empty
 * and the update is allowed.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Common.Util;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.Microflows
{
	public abstract class ServerSideMicroflowDocumentType<T> : MicroflowBaseDocumentType<T> where T : ServerSideMicroflow
	{
		public override bool AllowUpdatingRunningProject(IProject project, IEnumerable<Guid> changedDocumentsIDs, bool documentsWereDeleted)
		{
			IRuntimeSettings runtimeSettings = project.Settings.RuntimeSettings;
			MicroflowIdentifier afterStartupMicroflowId = runtimeSettings.AfterStartupMicroflowId;
			MicroflowIdentifier beforeShutdownMicroflowId = runtimeSettings.BeforeShutdownMicroflowId;
			HashSet<Guid> hashSet = new HashSet<Guid>();
			if (afterStartupMicroflowId != null)
			{
				AddReachable(IdentifierUtil.Resolve<IMicroflow>(afterStartupMicroflowId, project), hashSet);
			}
			if (beforeShutdownMicroflowId != null)
			{
				AddReachable(IdentifierUtil.Resolve<IMicroflow>(beforeShutdownMicroflowId, project), hashSet);
			}
			return !changedDocumentsIDs.Intersect(hashSet).Any();
		}

		private static void AddReachable(IServerSideMicroflow flow, ISet<Guid> reachableFlowsIDs)
		{
			// Add returns false for a flow already visited, which stops the recursion when flows
			// call each other.
			if (reachableFlowsIDs.Add(flow.ID))
			{
				foreach (IServerSideMicroflow item in Usages.Collect(flow).GetAllUsages()
					.SelectMany((Usage u) => u.ToplevelIdentifiers)
					.OfType<IIdentifier<IServerSideMicroflow>>()
					.Select((IIdentifier<IServerSideMicroflow> id) => IdentifierUtil.Resolve<IServerSideMicroflow>(id, flow)))
				{
					AddReachable(item, reachableFlowsIDs);
				}
			}
		}
	}
}
