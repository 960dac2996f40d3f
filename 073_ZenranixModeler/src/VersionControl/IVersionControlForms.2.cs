/*
 * Declares the version control dialogs: history for the project or one storage unit, revision
 * selection and listing, on-disk changes, and a settings section. Every method except
 * ShowChangesOnDiskForm and the settings factory takes the isSprintrProject flag.
 */
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Branches;
using System;

using Zenranix.Modeler.Main;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl
{
  public interface IVersionControlForms
  {
    void ShowHistoryForm(bool isSprintrProject);

    void ShowHistoryForm(IStorageUnit unit, bool isSprintrProject);

    /// <summary>
    /// checkCommit is optional and defaults to null. The chosen commit comes back wrapped in a
    /// SelectorResult.
    /// </summary>
    SelectorResult<ICommitInfo> ShowSelectRevisionForm(
      IRemoteRepository remoteRepository,
      IRevLine branchLine,
      bool isSprintrProject,
      Func<ICommitInfo, bool> checkCommit = null);

    void ShowRevisionsForm(Revision start, Revision end, bool isSprintrProject);

    void ShowChangesOnDiskForm();

    IVersionControlSettingsFormPart CreateVersionControlSettingsFormPart(
      ModelerSettings modelerSettings);
  }
}
