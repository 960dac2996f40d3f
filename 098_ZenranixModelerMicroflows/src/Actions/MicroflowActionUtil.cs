/*
 * Helpers shared by actions. They look up a variable in scope by name and resolve its entity. They
 * gather event handlers across an entity's inheritance hierarchy. They also map selected objects
 * to their used variables and to the unselected objects that depend on them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;
using EventHandler = Zenranix.Modeler.DomainModels.EventHandler;

namespace Zenranix.Modeler.Microflows.Actions
{
	public static class MicroflowActionUtil
	{
		public static Variable FindVariable(this MicroflowAction action, string variableName)
		{
			// Returns the first scope variable with exactly that name, or the default when none
			// matches.
			return action.ScopeVariables.FirstOrDefault(v => v.Name == variableName);
		}
		
		public static IEntity FindEntityOfVariableType(this MicroflowAction action, string variableName)
		{
			return action.FindVariable(variableName).Apply(v => v.DataType.EntityId.Resolve(action));
		}

		internal static IEnumerable<EventHandler> ComputeApplicableEventHandlers(IList<EventType> eventTypes, IEntity entity)
		{
			if (entity == null || !eventTypes.Any())
			{
				return Array.Empty<EventHandler>();
			}

			// Generalizations and specializations are both gathered, so handlers defined above or
			// below the entity also apply.
			var relatedEntities = entity.GeneralizationsIncludingSelf().ToSet();
			relatedEntities.AddRange(entity.SpecializationsIncludingSelf());

			// The result is lazy and keeps only handlers whose event is one of the requested
			// types.
			return relatedEntities.SelectMany(relatedEntity => relatedEntity.EventHandlers
				.Where(ev => eventTypes.Contains(ev.Event)));
		}

		public static IDictionary<Guid, HashSet<string>> BuildUsedVariables(ISet<MicroflowObject> selectedObjects)
		{
			var usedVariables = new Dictionary<Guid, HashSet<string>>();			
			foreach (var monitorObject in selectedObjects)
			{
				if (monitorObject is IUseVariableBase useVariable)
				{
					// Objects that use no variables are left out. Dictionary.Add throws if two
					// selected objects share an ID.
					usedVariables.Add(monitorObject.ID, UseVariablesUtil.GetUsedVariables(useVariable).ToSet());
				}
			}

			return usedVariables;
		}

		public static IDictionary<Guid, HashSet<Guid>> BuildDependentObjects(ISet<MicroflowObject> selectedObjects, MicroflowBase microflow)
		{
			// Example: a selected retrieve defining Orders and an unselected loop over Orders give
			// the retrieve's ID mapped to a set holding the loop's ID. A definer with no users
			// maps to an empty set.
			var dependentObjects = new Dictionary<Guid, HashSet<Guid>>();

			// determine all other objects in the microflow which are dependent on this object
			var unselectedObjectsInMicroflowWithUsedVariables = microflow.GetAll<IMicroflowObject>().Except(selectedObjects).OfType<IUseVariableBase>().ToList();
			foreach (var selectedObject in selectedObjects)
			{
				var definedVariable = selectedObject.GetVariableDefinition()?.Name;
				if (definedVariable != null)
				{
					var unselectedDependentObjects = new HashSet<Guid>();
					foreach (IUseVariableBase unselectedObject in unselectedObjectsInMicroflowWithUsedVariables)
					{
						if (UseVariablesUtil.GetUsedVariables(unselectedObject).Contains(definedVariable))
						{
							unselectedDependentObjects.Add(((MicroflowObject)unselectedObject).ID);
						}
					}
					dependentObjects.Add(selectedObject.ID, unselectedDependentObjects);
				}
			}

			return dependentObjects;
		}
	}
}
