/*
 * Model enum registered as PassEntityType: None, Entity or AllPages.
 */
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.WebUI.Forms.MicroflowSettingss
{
	[ModelEnum(Namespaces.Forms, "PassEntityType")]
	public enum PassEntityType
	{
		None = 0,
		Entity = 1,
		AllPages = 2
	}
}
