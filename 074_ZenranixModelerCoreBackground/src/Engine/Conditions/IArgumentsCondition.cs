/*
 * A condition that can also yield activity arguments, reporting success through its boolean
 * return.
 */
using Zenranix.Modeler.Core.Background.Activities;

namespace Zenranix.Modeler.Core.Background.Engine.Conditions
{
	internal interface IArgumentsCondition : ICondition
	{
		bool TryExtractArguments(out IActivityArguments arguments);
	}
}
