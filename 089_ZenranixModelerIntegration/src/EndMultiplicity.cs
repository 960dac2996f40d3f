/*
 * The multiplicity of one end of an association, with its notation.
 */
using System.ComponentModel;

namespace Zenranix.Modeler.Integration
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
