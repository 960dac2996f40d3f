using System.Collections.Generic;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.CodeGeneration
{
	/// <summary>
	/// Writes the Java proxy classes of one kind for a module (see ProxyGenerationManager).
	/// </summary>
	public interface IProxyGenerator
	{
		/// <summary>
		/// Adds the path of every file it writes to generatedFiles; other .java files in the
		/// proxies directory are deleted afterwards.
		/// </summary>
		void Generate(IModule module, string proxiesDir, List<string> generatedFiles);
	}
}
