/*
 * Two answers to a prompt about adding a description; No carries UsedImplicitly, marking it used
 * without direct references.
 */
namespace Zenranix.Modeler.Main
{
	using System.ComponentModel;
	using Zenranix.Common;

	internal enum SubmitWithoutDescriptionResponses
	{
		[Description("Yes, please!")]
		Yes,

		[Description("No thanks, submit without description")]
		[UsedImplicitly]
		No
	}
}
