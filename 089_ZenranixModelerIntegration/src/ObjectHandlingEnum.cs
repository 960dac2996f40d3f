/*
 * How an object is obtained; Custom's Description shows it means calling a microflow.
 */
using System.ComponentModel;

namespace Zenranix.Modeler.Integration
{
	public enum ObjectHandlingEnum
	{
		[Description("From parameter")]
		Parameter,

		[Description("Create an object")]
		Create,

		[Description("Find an object (by key)")]
		Find,

		[Description("Call a microflow")]
		Custom
	}
}
