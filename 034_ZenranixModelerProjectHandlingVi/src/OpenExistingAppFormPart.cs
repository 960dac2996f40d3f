/*
 * Disk-location step for opening an app. On branch selection it filters the lazily loaded known
 * working copies to those matching the repository and branch, and preselects the first. With no
 * match it shows a directory chooser, with one it shows that copy's directory, and with several it
 * offers a radio choice. At commit a selected copy passes at once; failing that, the chosen
 * directory is checked for a matching copy, and then the directory part's own check decides. The
 * result opens the copy locally or checks the branch out into the directory.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.ProjectHandling.Openers;
using Zenranix.Modeler.SprintrConnector;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.VersionControl;
using Zenranix.Modeler.VersionControl.Branches;
using Zenranix.Modeler.VersionControl.Api;
using WorkingCopyInfo = Zenranix.Modeler.VersionControl.WorkingCopyInfo;

namespace Zenranix.Modeler.ProjectHandling.View.Openers
{
    internal class OpenExistingAppFormPart : IDiskLocationFormPart
    {
        private readonly IKnownProjectsRetriever knownProjectsRetriever;
        private readonly IProjectDirectoryFormPartFactory projectDirectoryFormPartFactory;
        /// <summary>
        /// Loaded on the first SetSelectedBranch and reused afterwards, so the retriever is queried
        /// once per part even when the branch changes.
        /// </summary>
        private readonly Lazy<List<WorkingCopyInfo>> knownWorkingCopyInfos;
        /// <summary>
        /// Known copies matching the current repository and branch; its count decides which
        /// controls are shown.
        /// </summary>
        private List<WorkingCopyInfo> workingCopyInfos;
        /// <summary>
        /// The copy to open; while it is null the result is a checkout into the chosen directory.
        /// </summary>
        private WorkingCopyInfo workingCopyInfo;
        /// <summary>
        /// Exists only while no matching copy is known, and is null otherwise.
        /// </summary>
        private ProjectDirectoryFormPart projectDirFormPart;

        public OpenExistingAppFormPart(IKnownProjectsRetriever knownProjectsRetriever, IProjectDirectoryFormPartFactory projectDirectoryFormPartFactory)
        {
            this.knownProjectsRetriever = knownProjectsRetriever;
            this.projectDirectoryFormPartFactory = projectDirectoryFormPartFactory;
            knownWorkingCopyInfos = new Lazy<List<WorkingCopyInfo>>(knownProjectsRetriever.GetKnownWorkingCopyInfos);
        }

        public void CollectControls(IGroup grp)
        {
            // Expects SetSelectedBranch to have run. For example, 0 matches show a label and the
            // directory chooser, 1 shows a read-only directory, and 2 or more show radio buttons.
            switch (workingCopyInfos.Count)
            {
                case 0:
                    grp.AddLabel("You do not have this App on disk yet. Please choose a directory where the App will be downloaded.");
                    projectDirFormPart.CollectControls(grp);
                    break;

                case 1:
                    grp.AddLabel("You have this App on disk.");
                    grp.AddTextBox("App directory", readOnly: true)
                        .Get(() => System.IO.Path.GetDirectoryName(workingCopyInfo.ProjectFilePath));
                    break;

                default:
                    grp.AddLabel("You have multiple copies of this App on disk.");
                    // Each radio option is labelled with its copy's folder, and choosing one
                    // writes that copy back into workingCopyInfo.
                    grp.AddRadioButtons("App directory", workingCopyInfos,
                        c => System.IO.Path.GetDirectoryName(c.ProjectFilePath)).
                        Get(() => workingCopyInfo).
                        Set(v => workingCopyInfo = v);
                    break;
            }
        }

        public void SetSelectedBranch(IRemoteRepository repository, IRevLine selectedBranch, string suggestedProjectName)
        {
            // FindAll builds a new list holding the copies whose IsInfoOf matches this repository
            // and branch.
            workingCopyInfos = knownWorkingCopyInfos.Value.FindAll(c => c.IsInfoOf(repository, selectedBranch));
            // FirstOrDefault gives null when nothing matches, which routes the result to a
            // checkout.
            workingCopyInfo = workingCopyInfos.FirstOrDefault();
            if (workingCopyInfos.Count == 0)
            {
                // The existing sub-part is reused across branch changes while nothing matches, so
                // the user's directory is kept and only the suggested name is updated.
                projectDirFormPart = projectDirFormPart ?? projectDirectoryFormPartFactory.Create("");
                projectDirFormPart.SetSuggestedProjectName(suggestedProjectName);
            }
            else
            {
                // A matching copy exists, so no directory needs to be chosen.
                projectDirFormPart = null;
            }
        }

        public void ClearSelectedBranch()
        {
            projectDirFormPart = null;
        }

        public bool BeforeCommit(IRemoteRepository repository, IRevLine selectedBranch)
        {
            // Short-circuits in order: an existing selection, then a matching copy found in the
            // chosen directory (which also sets workingCopyInfo), then the directory part's own
            // check.
            return workingCopyInfo != null ||
                   TryMatchWorkingCopyOnDisk(repository, selectedBranch) ||
                   projectDirFormPart.BeforeCommit();
        }

        private bool TryMatchWorkingCopyOnDisk(IRemoteRepository repository, IRevLine selectedBranch)
        {
            Option<WorkingCopyInfo> matchingWorkingCopyInfoOptional =
                knownProjectsRetriever.TryMatchWorkingCopyOnDisk(projectDirFormPart.ProjectDirectory, repository,
                    selectedBranch);
            if (matchingWorkingCopyInfoOptional.HasValue)
            {
                // Setting the copy here makes GetOpenAppData return a local open of the found copy
                // instead of a checkout.
                workingCopyInfo = matchingWorkingCopyInfoOptional.Value;
            }
            return matchingWorkingCopyInfoOptional.HasValue;
        }

        public OpenAppData GetOpenAppData(IRemoteRepository repository, IRevLine selectedBranch, ISprintrProject selectedSprintrProject)
        {
            // A selected copy opens its project file locally; otherwise the branch is checked out
            // into the chosen directory.
            return workingCopyInfo != null ?
                new OpenAppData.Local(workingCopyInfo.ProjectFilePath) :
                new OpenAppData.Checkout(selectedSprintrProject, repository, selectedBranch, projectDirFormPart.ProjectDirectory);
        }
    }
}
