using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Branches;
using Zenranix.Modeler.VersionControl.Api.RevisionMetadata;
using Zenranix.Modeler.VersionControl.Status;

namespace Zenranix.Modeler.VersionControl
{
	/// <summary>
	/// The first three overloads share one summary: they run without a StatusCache, by branch name,
	/// by branch object, or with neither. Only the overload that takes a RevStatusCache builds the
	/// metadata from the snapshot at the HEAD that the cache reports. In every overload progress
	/// defaults to null. FromJson reads the format that ToJson writes.
	/// </summary>
	public interface IRevisionMetadataManager
	{
		/// <summary>
		/// Gets the RevisionMetadata for the project based on the HEAD revision in the branch indicated by the branchname.
		/// In this case the call is asynchronous: no StatusCache is provided
		/// </summary>
		IRevisionMetadata GetMetadataForProject(IProject project, IProgressInfo progress = null);
		
		/// <summary>
		/// Gets the RevisionMetadata for the project based on the HEAD revision in the branch indicated by the branchname.
		/// In this case the call is asynchronous: no StatusCache is provided
		/// </summary>
		IRevisionMetadata GetMetadataForProject(IProject project, string branchName, IProgressInfo progress = null);
		
		/// <summary>
		/// Gets the RevisionMetadata for the project based on the HEAD revision in the branch indicated by the branchname.
		/// In this case the call is asynchronous: no StatusCache is provided
		/// </summary>
		IRevisionMetadata GetMetadataForProject(IProject project, IGitBranch branch, IProgressInfo progress = null);

		/// <summary>
		/// Gets the RevisionMetadata for the project based on the HEAD revision in the branch indicated by the branchname.
		/// Constructs the metadata from the snapshot based on the HEAD revision (as determined from the RevStatusCache).
		/// </summary>
		IRevisionMetadata GetMetadataForProject(IProject project, string branchName, RevStatusCache revStatusCache, IProgressInfo progress = null);
		
		/// <summary>
		/// Deserializes RevisionMetadata.
		/// </summary>
		IRevisionMetadata FromJson(string json);
	
		/// <summary>
		/// Serializes RevisionMetadata.
		/// </summary>
		string ToJson(IRevisionMetadata metadata);
	}
}
