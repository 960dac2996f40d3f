/*
 * Result kinds; Unknown is value 0, before Void, Primitive and Complex.
 */
namespace Zenranix.Modeler.Integration
{
	public enum ResultKindEnum
	{
		Unknown,
		Void,
		Primitive,
		Complex
	}
}
