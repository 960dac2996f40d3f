namespace Zenranix.Modeler.VersionControl.Api
{
    /// <summary>
    /// Selector keys; stored state and listeners depend on these exact strings, so renaming them
    /// breaks lookups.
    /// </summary>
    public static class VersionControlSelectors
    {
        public const string VERSION_CONTROL_KEY = "version-control";

        /// <summary>
        /// Used by code to select the version control feature flag.
        /// </summary>
        public const string VERSION_CONTROL_DISABLED = "version-control.feature.disabled";

        /// <summary>
        /// Used by code to "select" the current version control system.
        /// </summary>
        public const string VERSION_CONTROL_SYSTEM = "version-control.system";

        /// <summary>
        /// Used to retrieve whether a commit operation is in progress.
        /// </summary>
        public const string COMMIT_PROCESS_RUNNING = "version-control.commit.running";

        /// <summary>
        /// Used to retrieve whether a push operation is in progress.
        /// </summary>
        public const string PUSH_PROCESS_RUNNING = "version-control.push.running";

        /// <summary>
        /// Used to retrieve whether a checkout operation is in progress.
        /// </summary>
        public const string CHECKOUT_PROCESS_RUNNING = "version-control.checkout.running";

        /// <summary>
        /// Used to retrieve whether a rebase operation is in progress.
        /// </summary>
        public const string REBASE_PROCESS_RUNNING = "version-control.rebase.running";

        /// <summary>
        /// Used to retrieve whether a merge operation is in progress.
        /// </summary>
        public const string MERGE_PROCESS_RUNNING = "version-control.merge.running";

        /// <summary>
        /// Used to retrieve whether a cherry-pick operation is in progress.
        /// </summary>
        public const string CHERRY_PICK_PROCESS_RUNNING = "version-control.cherrypick.running";

        /// <summary>
        /// Used to retrieve whether a revert operation is in progress.
        /// </summary>
        public const string REVERT_PROCESS_RUNNING = "version-control.revert.running";

        /// <summary>
        /// Used to select the incoming commits.
        /// </summary>
        public const string VERSION_CONTROL_COMMITS_INBOUND = "version-control.commits.inbound";

        /// <summary>
        /// Used to select the outgoing commits.
        /// </summary>
        public const string VERSION_CONTROL_COMMITS_OUTBOUND = "version-control.commits.outbound";

        /// <summary>
        /// Used to select the current branch.
        /// </summary>
        public const string VERSION_CONTROL_BRANCH = "version-control.branch";

        /// <summary>
        /// The keys ending in _KEY are short names matching the full selectors just above.
        /// </summary>
        public const string VERSION_CONTROL_CLONE_TYPE = "version-control.clone-type";

        public const string VERSION_CONTROL_REMOTE_URI = "version-control.remote-uri";
        public const string VERSION_CONTROL_CLONE_TYPE_KEY = "clone-type";
        public const string VERSION_CONTROL_REMOTE_URI_KEY = "remote-uri";
        public const string VERSION_CONTROL_BRANCH_KEY = "branch";
        public const string VERSION_CONTROL_SYSTEM_KEY = "system";

        /// <summary>
        /// Refresh selectors signal a reload of state after the matching operation.
        /// </summary>
        public const string REBASE_STATUS = "version-control.rebase.status";
        public const string MERGE_REFRESH = "version-control.merge.refresh";
        public const string CHERRY_PICK_REFRESH = "version-control.cherrypick.refresh";
        public const string REVERT_REFRESH = "version-control.revert.refresh";
        public const string GIT_STATUS = "version-control.status";
        
        /// <summary>
        /// Uses the mprformat prefix, not version-control.
        /// </summary>
        public const string MPR_VERSION_UPGRADE_TO_V2 = "mprformat.upgrade-to-mprv2";

    }
}
