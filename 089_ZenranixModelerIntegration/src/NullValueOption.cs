/*
 * Null handling: send as nil, or leave out the element.
 */
using System.ComponentModel;

namespace Zenranix.Modeler.Integration
{
	public enum NullValueOption
	{
		[Description("Yes, as null")]
		SendAsNil,

		[Description("No")]
		LeaveOutElement
	}
}
