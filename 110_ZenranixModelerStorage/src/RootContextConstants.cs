/*
 * Key naming the metadata setting that turns off automatic upgrade to MPR v2.
 */
namespace Zenranix.Modeler.Storage
{
	public static class RootContextConstants
	{
		public const string METADATA_DISABLE_MPR_V2_AUTO_UPGRADE = "metadata.DisableMPRV2AutoUpgrade";
	}
}
