namespace Zenranix.Modeler.VersionControl.Properties
{
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
	internal class Resources {
		
		private static global::System.Resources.ResourceManager resourceMan;
		
		private static global::System.Globalization.CultureInfo resourceCulture;
		
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal Resources() {
		}
		
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Resources.ResourceManager ResourceManager {
			get {
				if (object.ReferenceEquals(resourceMan, null)) {
					global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Zenranix.Modeler.VersionControl.Properties.Resources", typeof(Resources).Assembly);
					resourceMan = temp;
				}
				return resourceMan;
			}
		}
		
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Globalization.CultureInfo Culture {
			get {
				return resourceCulture;
			}
			set {
				resourceCulture = value;
			}
		}
		
		internal static string AddBackupProjectStepDescription {
			get {
				return ResourceManager.GetString("AddBackupProjectStepDescription", resourceCulture);
			}
		}
		
		internal static string AddBackupProjectStepTitle {
			get {
				return ResourceManager.GetString("AddBackupProjectStepTitle", resourceCulture);
			}
		}
		
		internal static string BranchNameTooLongError {
			get {
				return ResourceManager.GetString("BranchNameTooLongError", resourceCulture);
			}
		}
		
		internal static string CannotDeleteCurrentBranchError {
			get {
				return ResourceManager.GetString("CannotDeleteCurrentBranchError", resourceCulture);
			}
		}
		
		internal static string CheckFileConflictsStepDescription {
			get {
				return ResourceManager.GetString("CheckFileConflictsStepDescription", resourceCulture);
			}
		}
		
		internal static string CheckFileConflictsStepTitle {
			get {
				return ResourceManager.GetString("CheckFileConflictsStepTitle", resourceCulture);
			}
		}
		
		internal static string CheckRemoteRepositoryEmptyError {
			get {
				return ResourceManager.GetString("CheckRemoteRepositoryEmptyError", resourceCulture);
			}
		}
		
		internal static string CheckUpdatePrerequisitesStepDescription {
			get {
				return ResourceManager.GetString("CheckUpdatePrerequisitesStepDescription", resourceCulture);
			}
		}
		
		internal static string CheckUpdatePrerequisitesStepTitle {
			get {
				return ResourceManager.GetString("CheckUpdatePrerequisitesStepTitle", resourceCulture);
			}
		}
		
		internal static string CheckVersionStepDescription {
			get {
				return ResourceManager.GetString("CheckVersionStepDescription", resourceCulture);
			}
		}
		
		internal static string CheckVersionStepTitle {
			get {
				return ResourceManager.GetString("CheckVersionStepTitle", resourceCulture);
			}
		}
		
		internal static string ConvertFileStepDescription {
			get {
				return ResourceManager.GetString("ConvertFileStepDescription", resourceCulture);
			}
		}
		
		internal static string ConvertFileStepTitle {
			get {
				return ResourceManager.GetString("ConvertFileStepTitle", resourceCulture);
			}
		}
		
		internal static string CouldNotInitializeWorkingCopyError {
			get {
				return ResourceManager.GetString("CouldNotInitializeWorkingCopyError", resourceCulture);
			}
		}
		
		internal static string DifferentVersionInRevisionError {
			get {
				return ResourceManager.GetString("DifferentVersionInRevisionError", resourceCulture);
			}
		}
		
		internal static string FailedRemoteBranchDeletionError {
			get {
				return ResourceManager.GetString("FailedRemoteBranchDeletionError", resourceCulture);
			}
		}
		
		internal static string FailedToCreateGitBranchError {
			get {
				return ResourceManager.GetString("FailedToCreateGitBranchError", resourceCulture);
			}
		}
		
		internal static string FailedToDeleteBranchError {
			get {
				return ResourceManager.GetString("FailedToDeleteBranchError", resourceCulture);
			}
		}
		
		internal static string FailedToUpdateTheAppError {
			get {
				return ResourceManager.GetString("FailedToUpdateTheAppError", resourceCulture);
			}
		}
		
		internal static string LoadMprInfoStepDescription {
			get {
				return ResourceManager.GetString("LoadMprInfoStepDescription", resourceCulture);
			}
		}
		
		internal static string LoadMprInfoStepTitle {
			get {
				return ResourceManager.GetString("LoadMprInfoStepTitle", resourceCulture);
			}
		}
		
		internal static string LocalCommitsMdaError {
			get {
				return ResourceManager.GetString("LocalCommitsMdaError", resourceCulture);
			}
		}
		
		internal static string MergeProjectFileStepDescription {
			get {
				return ResourceManager.GetString("MergeProjectFileStepDescription", resourceCulture);
			}
		}
		
		internal static string MergeProjectFileStepTitle {
			get {
				return ResourceManager.GetString("MergeProjectFileStepTitle", resourceCulture);
			}
		}
		
		internal static string MissingBranchOnRemoteError {
			get {
				return ResourceManager.GetString("MissingBranchOnRemoteError", resourceCulture);
			}
		}
		
		internal static string NoGlobalGitConfigFoundError {
			get {
				return ResourceManager.GetString("NoGlobalGitConfigFoundError", resourceCulture);
			}
		}
		
		internal static string NoRemoteTrackingBranchError {
			get {
				return ResourceManager.GetString("NoRemoteTrackingBranchError", resourceCulture);
			}
		}
		
		internal static string NotConnectedToServerError {
			get {
				return ResourceManager.GetString("NotConnectedToServerError", resourceCulture);
			}
		}
		
		internal static string NothingToRevertMessage {
			get {
				return ResourceManager.GetString("NothingToRevertMessage", resourceCulture);
			}
		}
		
		internal static string PossibleRebaseStateMessage {
			get {
				return ResourceManager.GetString("PossibleRebaseStateMessage", resourceCulture);
			}
		}
		
		internal static string PropertyValueNotPresent {
			get {
				return ResourceManager.GetString("PropertyValueNotPresent", resourceCulture);
			}
		}
		
		internal static string PushAfterCommitErrorMessage {
			get {
				return ResourceManager.GetString("PushAfterCommitErrorMessage", resourceCulture);
			}
		}
		
		internal static string PushHasRemoteChangesErrorMessage {
			get {
				return ResourceManager.GetString("PushHasRemoteChangesErrorMessage", resourceCulture);
			}
		}
		
		internal static string PushManuallyErrorMessage {
			get {
				return ResourceManager.GetString("PushManuallyErrorMessage", resourceCulture);
			}
		}
		
		internal static string PushManuallyHasRemoteChangesErrorMessage {
			get {
				return ResourceManager.GetString("PushManuallyHasRemoteChangesErrorMessage", resourceCulture);
			}
		}
		
		internal static string PushProcessTitle {
			get {
				return ResourceManager.GetString("PushProcessTitle", resourceCulture);
			}
		}
		
		internal static string PushToRepositoryStepDescription {
			get {
				return ResourceManager.GetString("PushToRepositoryStepDescription", resourceCulture);
			}
		}
		
		internal static string PushToRepositoryStepTitle {
			get {
				return ResourceManager.GetString("PushToRepositoryStepTitle", resourceCulture);
			}
		}
		
		internal static string RefreshProjectStepDescription {
			get {
				return ResourceManager.GetString("RefreshProjectStepDescription", resourceCulture);
			}
		}
		
		internal static string RefreshProjectStepTitle {
			get {
				return ResourceManager.GetString("RefreshProjectStepTitle", resourceCulture);
			}
		}
		
		internal static string RemoteDirNonEmptyMergingError {
			get {
				return ResourceManager.GetString("RemoteDirNonEmptyMergingError", resourceCulture);
			}
		}
		
		internal static string RemoteNonEmptyConflictReasonAddition {
			get {
				return ResourceManager.GetString("RemoteNonEmptyConflictReasonAddition", resourceCulture);
			}
		}
		
		internal static string RemoteNonEmptyGenericReasonAddition {
			get {
				return ResourceManager.GetString("RemoteNonEmptyGenericReasonAddition", resourceCulture);
			}
		}
		
		internal static string Subversion19UpgradeMessage {
			get {
				return ResourceManager.GetString("Subversion19UpgradeMessage", resourceCulture);
			}
		}
		
		internal static string SuccessfulManualPushMessage {
			get {
				return ResourceManager.GetString("SuccessfulManualPushMessage", resourceCulture);
			}
		}
		
		internal static string TheAppIsAlreadyUpToDateInfo {
			get {
				return ResourceManager.GetString("TheAppIsAlreadyUpToDateInfo", resourceCulture);
			}
		}
		
		internal static string UnableRetrieveHistoryError {
			get {
				return ResourceManager.GetString("UnableRetrieveHistoryError", resourceCulture);
			}
		}
		
		internal static string UnableToStoreUserCredentialsWarning {
			get {
				return ResourceManager.GetString("UnableToStoreUserCredentialsWarning", resourceCulture);
			}
		}
		
		internal static string UncommittedChangesWhenMergingError {
			get {
				return ResourceManager.GetString("UncommittedChangesWhenMergingError", resourceCulture);
			}
		}
		
		internal static string UncommittedChangesWhenUpdatingError {
			get {
				return ResourceManager.GetString("UncommittedChangesWhenUpdatingError", resourceCulture);
			}
		}
		
		internal static string UnversionedProjectInsideVersionedDirectoryError {
			get {
				return ResourceManager.GetString("UnversionedProjectInsideVersionedDirectoryError", resourceCulture);
			}
		}
		
		internal static string UpdateFailedGenericMessage {
			get {
				return ResourceManager.GetString("UpdateFailedGenericMessage", resourceCulture);
			}
		}
		
		internal static string UpdateStateDescription {
			get {
				return ResourceManager.GetString("UpdateStateDescription", resourceCulture);
			}
		}
		
		internal static string UpdateStepTitle {
			get {
				return ResourceManager.GetString("UpdateStepTitle", resourceCulture);
			}
		}
		
		internal static string FetchAfterStudioReadDescription {
			get {
				return ResourceManager.GetString("FetchAfterStudioReadDescription", resourceCulture);
			}
		}
		
		internal static string FetchAfterStudioReadTitle {
			get {
				return ResourceManager.GetString("FetchAfterStudioReadTitle", resourceCulture);
			}
		}
		
		internal static string FinishStudioSyncStepDescription {
			get {
				return ResourceManager.GetString("FinishStudioSyncStepDescription", resourceCulture);
			}
		}
		
		internal static string FinishStudioSyncStepTitle {
			get {
				return ResourceManager.GetString("FinishStudioSyncStepTitle", resourceCulture);
			}
		}
		
		internal static string RetrieveWebModelerChangesDuringMergeFailed {
			get {
				return ResourceManager.GetString("RetrieveWebModelerChangesDuringMergeFailed", resourceCulture);
			}
		}
		
		internal static string RetrieveWebModelerChangesDuringMergeOperationInProgressFailed {
			get {
				return ResourceManager.GetString("RetrieveWebModelerChangesDuringMergeOperationInProgressFailed", resourceCulture);
			}
		}
		
		internal static string RetrieveWebModelerChangesStepDescription {
			get {
				return ResourceManager.GetString("RetrieveWebModelerChangesStepDescription", resourceCulture);
			}
		}
		
		internal static string RetrieveWebModelerChangesStepTitle {
			get {
				return ResourceManager.GetString("RetrieveWebModelerChangesStepTitle", resourceCulture);
			}
		}
	}
}
