/*
 * Base for a recurrent interval. Finish has value zero, so it is the default in the recurrent
 * builder.
 */
namespace Zenranix.Modeler.Core.Background.Activities.Config.Rules
{
	public enum JobTime
	{
		Finish,
		Start
	}
}
