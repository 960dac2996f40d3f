/*
 * Names the origin of a new project's template: blank, App Store or disk.
 */
namespace Zenranix.Modeler.Core.ProjectHandling.Creators
{
	public enum TemplateSource
	{
		Blank,
		AppStore,
		FromDisk
	}
}
