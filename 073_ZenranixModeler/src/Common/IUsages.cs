using Zenranix.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Core;
#nullable enable

namespace Zenranix.Modeler.Common
{
	/// <summary>
	/// All the usages for one <see cref="IProject"/>. Remember to remove the usages when a document is destroyed,
	/// since otherwise the app will leak like hell.
	/// </summary>
	public interface IUsages
	{
		/// <summary>
		/// All the identifiers that need module roles. Filled from <see cref="AddUsages"/>.
		/// </summary>
		HashSet<IIdentifier> IdsThatNeedModuleRoles { get; }

		/// <summary>
		/// Gets all the usages of the given identifier.
		/// </summary>
		[Pure]
		IList<Usage> FindUsagesOf(IStorageObject obj, IIdentifier identifier, bool skipContainedReferences, bool onlyRelevantReferences);

		/// <summary>
		/// Returns every stored usage. [Pure] marks it, like FindUsagesOf, as free of side effects,
		/// so callers may call it at any time.
		/// </summary>
		[Pure]
		ReadOnlyList<Usage> GetAllUsages();

		/// <summary>
		/// Add the given usages.
		/// </summary>
		void AddUsages(IEnumerable<Usage> usages);
	}
}
