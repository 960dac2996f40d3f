using System.ComponentModel;

namespace Zenranix.Modeler.Packages
{
	/// <summary>
	/// The possible types of package that the <see cref="IPackager">packager</see> handles.
	/// </summary>
	public enum PackageType
	{
		/// <summary>
		/// Document manifests are reported to analytics as Solution.
		/// </summary>
		Document,
		Module,
		Project,
		[Description("Add-on widget")]
		CustomWidget,
		Unknown
	}
}
