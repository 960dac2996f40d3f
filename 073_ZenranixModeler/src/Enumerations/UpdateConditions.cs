/*
 * Three choices for whether conditions get updated, each with display text taken from its
 * Description attribute.
 */
namespace Zenranix.Modeler.Enumerations
{
	using System.ComponentModel;

	internal enum UpdateConditions
	{
		[Description("Update conditions; do not tick the editable/visible check box")]
		UpdateDoNotTick,

		[Description("Update conditions; tick the editable/visible check box")]
		UpdateAndTick,

		[Description("Do not update; fix resulting errors by hand")]
		DoNotUpdate,
	}
}
