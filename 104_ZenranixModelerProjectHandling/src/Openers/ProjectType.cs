/*
 * Lists where a project is kept, each member carrying a readable label in its Description
 * attribute.
 */
using System.ComponentModel;

namespace Zenranix.Modeler.ProjectHandling.Openers
{
	public enum ProjectType
	{
		[Description("Zenranix Team Server")]
		Sprintr,
		[Description("Private server")]
		VersionControlled,
		[Description("Locally on disk")]
		Local
	}
}
