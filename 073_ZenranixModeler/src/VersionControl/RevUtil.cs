using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Environment;
using Zenranix.Modeler.Exceptions;
using Zenranix.Modeler.Localization;
using Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Compare;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.VersionControl.Status;
using Zenranix.Modeler.VersionControl.Utility;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.VersionControl
{
	/// <summary>
	/// Identifies where a version control operation was started. Every revert and resolve method
	/// here and in the conflict resolvers takes one as its source. Menu, the docks, the project
	/// explorer and the status bar are user entry points.
	/// </summary>
	public enum RevOperationSource
	{
		System,
		// initiated by the modeler and executed by the modeler
		Menu,
		/// <summary>
		/// ChangesDock and LegacyChangesDock are separate sources, so the two docks can be told
		/// apart.
		/// </summary>
		ChangesDock,
		LegacyChangesDock,
		ProjectExplorer,
		VersionControlStatusBar
	}

	/// <summary>
	/// An helper class to implement complex operations applicable to the versions control system.
	/// </summary>
	public interface IRevUtil
	{
		/// <summary>
		/// Takes no project argument, so it acts on the project that is currently open.
		/// </summary>
		void ResolveProjectFileIfNoConflicts();

		/// <summary>
		/// Reverts the given storage unit by deleting the corresponding local file.
		/// Ensures that no files are deleted but the file that corresponds to `unit`
		/// </summary>
		/// <param name="unit">Unit corresponding to the document to revert</param>
		/// <param name="source">The origin of the command that invoked the operation</param>
		void RevertChangedDocument(IStorageUnit unit, RevOperationSource source);

		/// <summary>
		/// Discard `documents` in the current working copy.
		/// </summary>
		/// <param name="documents">List of status elements that identify files to update</param>
		/// <param name="source">The origin of the command that invoked the operation</param>
		void RevertDocuments(IEnumerable<ProjectStatusItem> documents, RevOperationSource source);
		
		/// <summary>
		/// Replaces oldUnit in the project with the unit read from replacementFilePath. Unlike
		/// RevertChangedDocument, the content comes from a given file, not from deleting the local
		/// copy.
		/// </summary>
		void ReplaceUnit(IProject project, IStorageUnit oldUnit, string replacementFilePath);
		
		/// <summary>
		/// <para><i>Description of the case:</i></para>
		/// Modeler asks if you want to lose your changes, if the changes on your local disk will be deleted.
		/// These changes can be either deleted records that are deleted from the local disk, or a document that is loaded and modified on the local drive.
		/// <para><i> Why aren't the deleted units removed if the document is unloaded and saved at the same time?</i> </para> 
		/// <para>
		/// Imagine your working copy as a local copy of the revision on the server, that you are editing.
		/// When running Rev update, modeler compares the working copy (disk) with where you have been editing (your memory), and not against
		/// the revision on the server.
		/// That means that even if a document is unloaded, modeler cannot guarantee that the local copy on the disk was the revision
		/// that was editable, because the entry in the document's buffer is also considered as state in which the document was edited.
		/// This is true even when no changes are applied to the loaded document. If we do not check for deleted units, then these deleted
		/// units would be removed from the disk even if we were editing them, and they are changed.
		/// </para>
		/// <para><i> Why not remove the locked units that are only unloaded, but were never modified? </i></para>
		/// <para>
		/// This is permitted in the current design. In the parse pattern, we cannot guarantee that such case didn't slip through and not let
		/// changed documents accidentally removed.
		/// </para> 
		/// </summary>
		/// <param name="documentsCount">Number of documents counted as "non-conflicting changes"</param>
		/// <param name="source">The source from which the changes come from</param>
		bool AskLoseChangesWarningIfNeeded(int documentsCount, DifferenceSource source);
		
		/// <summary>
		/// Restores the unit for a single status item and leaves it unloaded, unlike
		/// RevertDocuments, which works on many items.
		/// </summary>
		void RestoreUnitAsUnloaded(IProject project, ProjectStatusItem item);
	}
}
