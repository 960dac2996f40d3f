/*
 * Where a project is stored; each Description attribute gives the shown caption.
 */
using System.ComponentModel;

namespace Zenranix.Modeler.Main
{
	public enum ProjectType
	{
		[Description("Team Server")]
		Sprintr,
		[Description("Disk")]
		Local
	}
}
