/*
 * Lists the three outcomes a load operation can end with.
 */
namespace Zenranix.Modeler.Operations;

public enum LoadResultStatus
{
	Success,
	Cancelled,
	Error
}
