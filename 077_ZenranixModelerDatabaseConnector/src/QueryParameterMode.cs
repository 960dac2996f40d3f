/*
 * Parameter directions: Unknown (0, the default), In, Out, InOut.
 */
namespace Zenranix.Modeler.DatabaseConnector;
#pragma warning disable 1591

public enum QueryParameterMode {
	Unknown = 0,
	In = 1,
	Out = 2,
	InOut = 3,
}
#pragma warning restore 1591
