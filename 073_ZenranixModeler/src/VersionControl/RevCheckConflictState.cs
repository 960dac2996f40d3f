/*
 * Carries the state that a version-control operation which may end in conflicts passes between its
 * steps. This covers the project, its metadata from before the operation, the conflicted file
 * paths, whether the project file itself conflicts and where its base and head copies are, and any
 * process error. SetRevision does nothing here, so only subclasses that override it keep a
 * revision.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Mpr;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.VersionControl
{
    public abstract class RevCheckConflictState : ICheckConflictState
    {
        protected RevCheckConflictState(Core.IProject project)
        {
            Project = project;
            ConflictedFilePaths = new List<string>();
            ProcessError = Option.None;
        }

        public Core.IProject Project { get; }
        public string ProjectDirectory
        {
            get { return Project.ProjectDir; }
        }
        public string ProjectFilePath
        {
            get { return Project.FilePath; }
        }
        
        public MprInfo MprInfoBeforeOperation { get; set; }
  
        /// <summary>
        /// Created empty in the constructor and never replaced, so callers add paths to this same
        /// list.
        /// </summary>
        public IList<string> ConflictedFilePaths { get; } // no setters

        public bool IsProjectFileConflicted { get; private set; }
        
        public string ConflictBaseFilePath { get; private set; }
        public string ConflictHeadFilePath { get; private set; }

        public RevOperationSource RevOperationSource { get; set; }

        public Option<VersionControlErrorContainer> ProcessError { get; set; }

        public void SetConflictedFilePaths(MprConflictInfo fileConflictInfo)
        {
            // Records only the two paths; IsProjectFileConflicted is set separately through
            // SetIsProjectFileConflicted.
            ConflictBaseFilePath = fileConflictInfo.BaseFilePath;
            ConflictHeadFilePath = fileConflictInfo.HeadFilePath;
        }

        public void SetIsProjectFileConflicted(bool conflicted)
        {
            IsProjectFileConflicted = conflicted;
        }
        
        public virtual void SetRevision(Revision revision)
        {
        }
    }
}
