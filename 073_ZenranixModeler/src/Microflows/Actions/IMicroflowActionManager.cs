/*
 * Query side of action types: lists categories, the types in one named category, or all types, and
 * exposes ActionTypesChanged.
 */
using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.Microflows.Actions
{
	public interface IMicroflowActionManager
	{
		event Action ActionTypesChanged;
		IEnumerable<IMicroflowActionCategory> GetCategories();
		IEnumerable<IMicroflowActionType> GetTypes(string categoryName);
		IEnumerable<IMicroflowActionType> GetTypes();
	}
}
