/*
 * Base state for a merge or update run on a project. It takes the directory and file path from the
 * project and gathers conflict details. Callers first mark the project file as conflicted, then
 * call DetermineConflictedFilePaths, which runs the retrieval delegate and stores the base and
 * head paths only while that flag is set.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Storage.Mpr;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl {
	public abstract class RevMergeUpdateState : IMergeUpdateState {

		protected RevMergeUpdateState(IProject project) {
			Project = project;
			// The list is created once and the property has no setter, so callers fill or clear
			// this same instance.
			ConflictedFilePaths = new List<string>();
		}

        public IProject Project { get; }

        public string ProjectDirectory { get { return Project.ProjectDir; } }

		public string ProjectFilePath { get { return Project.FilePath; } }

        public MprInfo MprInfoBeforeOperation { get; set; }

        public List<string> ConflictedFilePaths { get; }

        public bool IsProjectFileConflicted { get; private set; }

		public string ConflictBaseFilePath { get; set; }

        public string ConflictHeadFilePath { get; set; }

		public RevOperationSource RevOperationSource {
			get;
			set;
		}

        public void DetermineConflictedFilePaths(System.Func<FileConflictInfo> retrieveFilePaths) {
            if (IsProjectFileConflicted) {
                var filePaths = retrieveFilePaths();
	            ConflictBaseFilePath = filePaths.BaseFilePath;
	            ConflictHeadFilePath = filePaths.HeadFilePath;
            }
        }

        public void SetIsProjectFileConflicted(bool conflicted) {
            IsProjectFileConflicted = conflicted;
        }

		/// <summary>
		/// Does nothing here, so subclasses that need the revision must override it.
		/// </summary>
		public virtual void SetRevision(Revision revision) {
			
		}

	}
}
