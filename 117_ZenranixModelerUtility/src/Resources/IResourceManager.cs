using System.IO;
using System.Reflection;

namespace Zenranix.Modeler.Utility.Resources
{
	/// <summary>
	/// Provides access to resources embedded in assemblies
	/// </summary>
	public interface IResourceManager
	{
		/// <summary>
		/// Gets the name of the resource stream by.
		/// </summary>
		/// <param name="name">Only the name of the resource, without the assembly's namespace</param>
		/// <param name="assembly">Assembly containng the embedded resource</param>
		Stream GetResourceStreamByName(string name, Assembly assembly);
	}
}
