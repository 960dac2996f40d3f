/*
 * One-time project conversion that fills in the other-side entity of every data association member
 * in published operations. It walks each operation's parameters and return members, starting from
 * the parameter or return entity and descending through child members.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Integration.WebServices;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;

namespace Zenranix.Modeler.Integration
{
	public class ConvertDataMembers : OneTimeConversionBase
	{
		public override string Name
		{
			get { return "ConvertDataMembers"; }
		}

		public override void Convert(IProject project)
		{
			List<PublishedOperation> operations = project.GetAllStorageObjects<PublishedOperation>().ToList();

			foreach (PublishedOperation operation in operations)
			{
				foreach (var parameter in operation.Parameters)
				{
					ConvertJob(parameter.Members.OfType<DataAssociation>(), parameter.Type.Entity); 
				}
				ConvertJob(operation.ReturnMembers.OfType<DataAssociation>(), operation.ReturnType.Entity);
			}
		}

		private void ConvertJob(IEnumerable<DataAssociation> dataAssociations, IEntity entity)
		{
			// Stops the walk when the starting entity is missing or when the previous step's
			// identifier resolved to nothing.
			if (entity == null) return;

			foreach (var dataAssociation in dataAssociations)
			{
				if (dataAssociation.Association != null)
				{
					var otherSideEntityId = dataAssociation.Association.OtherSideIdentifier(entity);
					dataAssociation.OtherEntityId = (EntityIdentifier)otherSideEntityId;
					var childMembers = dataAssociation.ChildMembers.OfType<DataAssociation>();
					var otherSideEntity = otherSideEntityId.ApplyResolve(dataAssociation);
					// Children are handled relative to the entity on the far side; members without
					// an association are skipped together with their children.
					ConvertJob(childMembers, otherSideEntity);
				}
			}
		}
	}
}
