/*
 * One-time project conversion that moves each Java action call's old queue id into a new
 * QueueSettings object. It visits every Java action call in microflows of source or protected
 * modules and assigns the new settings before calling FixIDs.
 */
using Zenranix.Modeler.JavaActions.CallActions;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Queues;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.JavaActions.Conversions
{
	public class JavaActionQueueSettingsConversion : OneTimeConversionBase
	{
		public override string Name
		{
			get { return "JavaActionQueueSettingsConversion"; }
		}

		public override void Convert(IProject project)
		{
			var microflows = project.GetDocuments<Microflow>(ModuleTypeFilter.SourceOrProtected);
			foreach (var microflow in microflows)
			{
				foreach (var jac in microflow.GetAllStorageObjects<JavaActionCallAction>())
				{
#pragma warning disable 612
					// Calls whose OldQueueId is null are left untouched. Warning 612, the use of
					// an obsolete member, is suppressed around this block.
					if (jac.OldQueueId != null)
					{
						QueueSettings queueBuilder = new QueueSettings(jac)
						{
							QueueId = jac.OldQueueId
						};

						jac.QueueSettings = queueBuilder;
						FixIDs(jac);
					}
#pragma warning restore 612
				}
			}
		}
	}
}
