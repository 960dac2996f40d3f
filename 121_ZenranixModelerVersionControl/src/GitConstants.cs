/*
 * Collects the fixed strings used to talk to git: config keys, ref prefixes, folder and file
 * names, and keys for the app's own settings. Most are const; the three static readonly fields are
 * not.
 */
using System.IO;

namespace Zenranix.Modeler.VersionControl
{
    public static class GitConstants
    {
        /// <summary>
        /// These hold the same strings as CONFIG_USER_GROUP joined by a dot to CONFIG_NAME or
        /// CONFIG_EMAIL.
        /// </summary>
        public static readonly string CONFIG_NAME_KEY = "user.name";
        public static readonly string CONFIG_EMAIL_KEY = "user.email";
        public const string METADATA_NOTES_KEY = "mx_metadata";
        /// <summary>
        /// A constant interpolated string, so it resolves at compile time to
        /// refs/notes/mx_metadata.
        /// </summary>
        public const string METADATA_NOTES_REFSPEC = $"refs/notes/{METADATA_NOTES_KEY}";
        public const string DEFAULT_REMOTE_NAME = "origin";
        public const string DEFAULT_BRANCH_NAME = "main";
        public const string HEAD_REF_NAME = "HEAD";
        /// <summary>
        /// The ref prefixes end with a slash so a name can be appended directly, as
        /// GitUtils.GetHeadRefPath does with REFS_REMOTES_PATH.
        /// </summary>
        public const string REFS_HEADS_PATH = "refs/heads/";
        public const string REFS_TAGS_PATH = "refs/tags/";
        public const string REFS_REMOTES_PATH = "refs/remotes/";
        public const string REMOTES_FOLDER = "remotes";
        public const string REFS_FOLDER = "refs";
        /// <summary>
        /// Git's partial-clone filter spec, which leaves out file contents (blobs) until they are
        /// needed.
        /// </summary>
        public const string BLOB_FILTER = "blob:none";
        public const string GIT_FOLDER = ".git";
        public const string GIT_IGNORE_FILE = ".gitignore";
        public const string GIT_ATTRIBUTES_FILE = ".gitattributes";
        public const string GIT_LOCAL_ATTRIBUTES_FILE = "attributes";
        public const string GIT_INFO_DIRECTORY = "info";
        public const string ZENRANIX_GIT_URI_SCHEME = "zenranix-git";
        /// <summary>
        /// Built with Path.Combine at run time, so the separator is the platform's and the field
        /// can't be const.
        /// </summary>
        public static readonly string CONFLICT_CACHE_DIRECTORY_NAME = Path.Combine(".zenranix-cache", "merging-diff");
        public const string ZENRANIX_CONFIG_SPRINTR_KEY = "zenranix.sprintr-project-id";
        public const string ZENRANIX_GIT_COMMITS_SINCE_GC = "zenranix.commits-since-gc";
        public const string ZENRANIX_PRIVATE_ZENRANIX_PLATFORM = "zenranix.private-zenranix-platform";

        // Git configuration
        public const string CONFIG_USER_GROUP = "user";
        public const string CONFIG_NAME = "name";
        public const string CONFIG_EMAIL = "email";
        public const string CONFIG_AUTOCRLF = "core.autocrlf";
        public const string CONFIG_REMOTE_ORIGIN_GROUP = "remote.origin";
        /// <summary>
        /// These keys name the remote origin literally, matching DEFAULT_REMOTE_NAME; a remote with
        /// another name needs other keys.
        /// </summary>
        public const string CONFIG_ORIGIN_URL_KEY = "remote.origin.url";
        public const string CONFIG_PROMISOR_KEY = "remote.origin.promisor";
        public const string CONFIG_FILTER_KEY = "remote.origin.partialclonefilter";
    }
}
