/*
 * Where a retrieval reads from, by association or from the database, each labelled through
 * Description.
 */
namespace Zenranix.Modeler.Microflows.Actions
{
	using System.ComponentModel;
	using Zenranix.Common;

	public enum RetrievalTypeEnum
	{
		[Description("By association")]
		Association,

		[Description("From database")]
		[UsedImplicitly]
		FromDatabase,
	}
}
