/*
 * Identifies a module by its name string. Resolving looks up the project of the given context and
 * collects the modules whose name matches exactly, with case counting. VerifySingle then turns
 * that set into the result. Asking for the containing document always fails because modules have
 * none.
 */
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Projects
{
	[UIName("Module")]
	public class ModuleIdentifier : Identifier<Core.IModule>
	{
		public ModuleIdentifier(string name) : base(name) { }

		[FromStorage]
		public static ModuleIdentifier FromString(string text) => FromString<ModuleIdentifier>(text);

		public override Result<IIdentifiable> ResolveUntypedUncached(IHasContext context)
		{
			var project = context.GetProject();
			// Resolving needs a project; without one it fails instead of searching.
			if (project == null) return Result.Failure<IIdentifiable>("context object is not contained by a project");

			var allModules = project.GetModules().Where(m => m.Name == Name);

			return VerifySingle<IIdentifiable>(allModules);
		}

		/// <summary>
		/// Always a failure, whatever the context.
		/// </summary>
		public override Result<IDocument> GetDocument(IHasContext context) => Result.Failure<IDocument>("modules are not contained by a document");
	}
}
