using System.Collections.Generic;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.CodeGeneration
{
	/// <summary>
	/// Writes the Java proxy classes of one kind for a module (see ProxyGenerationManager).
	/// </summary>
	[RegisterAll]
	public interface IProxyGenerator
	{
		/// <summary>
		/// Adds the path of every file it writes to generatedFiles; other .java files in the
		/// proxies directory are deleted afterwards.
		/// </summary>
		void Generate(IModule module, string proxiesDir, List<string> generatedFiles);
	}
}
