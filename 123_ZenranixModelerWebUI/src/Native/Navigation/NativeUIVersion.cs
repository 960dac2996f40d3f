/*
 * Values start at 1, so the default zero is no named version.
 */
namespace Zenranix.Modeler.WebUI.Native.Navigation
{
	public enum NativeUIVersion
	{
		V1 = 1,
		V2 = 2,
	}
}
