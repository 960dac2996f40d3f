/*
 * Registered source of action types and categories; ActionTypesChanged is a plain Action event
 * with no arguments.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows.Actions
{
	[RegisterAll]
	public interface IMicroflowActionProvider
	{
		event Action ActionTypesChanged;
		IEnumerable<IMicroflowActionType> Types { get; }
		IEnumerable<IMicroflowActionCategory> Categories { get; }
	}
}
