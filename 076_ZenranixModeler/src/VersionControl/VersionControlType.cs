/*
 * Where an App is stored; None stands for a local copy on disk.
 */
using System.ComponentModel;

namespace Zenranix.Modeler.VersionControl
{
	public enum VersionControlType
	{
		[Description("Zenranix Team Server")]
		TeamServer,
		PrivateServer,
		[Description("Locally on disk")]
		None,
	}
}
