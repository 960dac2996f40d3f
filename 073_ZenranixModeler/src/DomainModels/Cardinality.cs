namespace Zenranix.Modeler.DomainModels
{
	using Zenranix.Common;

	/// <summary>
	/// Identifies the cardinality of the object<br/>
	/// <b>Note that these constants are used in Java code! </b><br/> Do not alter the indices unless you it's strictly necessary.
	/// </summary>
	public enum Cardinality
	{
		/// <summary>Value one</summary>
		One = 0,
		/// <summary>Value many</summary>
		Many = 1
	}
}
