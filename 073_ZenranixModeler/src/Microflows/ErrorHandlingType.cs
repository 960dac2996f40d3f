/*
 * Error handling choices; Custom displays as custom with rollback, unlike CustomWithoutRollBack.
 */
using System.ComponentModel;

namespace Zenranix.Modeler.Microflows
{
	public enum ErrorHandlingType
	{
		Rollback,

		[Description("Custom with rollback")]
		Custom,

		[Description("Custom without rollback")]
		CustomWithoutRollBack,
		Continue,
		Abort
	}
}
