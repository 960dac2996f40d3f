/*
 * Commit choices; YesWithoutEvents gets its display text from its Description attribute.
 */
namespace Zenranix.Modeler.Microflows.Actions
{
	using System.ComponentModel;

	public enum CommitEnum
	{
		Yes,

		[Description("Yes without events")]
		YesWithoutEvents,

		No
	}
}
