/*
 * Association end multiplicities, Description holding the notation: "0..1", "1" or "*".
 */
using System.ComponentModel;

namespace Zenranix.Modeler.Integration.ODataServices.Publish
{
	public enum EndMultiplicity
	{
		[Description("0..1")]
		ZeroOrOne,

		[Description("1")]
		ExactlyOne,

		[Description("*")]
		ZeroOrMore
	}
}
