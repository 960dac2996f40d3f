/*
 * Public description of a background activity: display texts, a disabled flag, an argument check,
 * its configuration and a set of mandatory conditions. It carries the RegisterAll attribute.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Core.Background.Activities.Config;
using Zenranix.Modeler.Core.Background.Engine.Conditions;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.Background.Activities
{
	[RegisterAll]
	public interface IActivity
	{
		string Title { get; }
		string Description { get; }
		string ContextSlug { get; }
		bool Disabled { get; }

		bool AcceptArguments(IActivityArguments arguments);

		IActivityConfiguration Configuration { get; }

		IEnumerable<ICondition> MandatoryConditions { get; }
	}
}
