/*
 * Collects Java file descriptors built from a kind, a module and name parts; Files returns a new
 * copy, so callers cannot change the collection.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.JavaActions
{
	public class JavaFiles
	{
		private readonly List<JavaFile> files;

		public IList<JavaFile> Files => files.ToList();

		public JavaFiles()
		{
			files = new List<JavaFile>();
		}

		public void Add(JavaFileKind kind, IModule module, IEnumerable<string> qualifiedNameParts)
		{
			files.Add(new JavaFile(kind, module, qualifiedNameParts));
		}
	}
}
