/*
 * Shared names for the Git integration: the notes namespace for revision metadata, the default
 * remote and branch, ref and folder names, and the keys for the user name and email settings in
 * Git config.
 */
using System.IO;
using LibGit2Sharp;

namespace Zenranix.Modeler.VersionControl
{
    internal static class GitConstants
    {
        public const string METADATA_NOTES_KEY = "mx_metadata";
        /// <summary>
        /// Evaluates to "refs/notes/mx_metadata", the ref holding notes in the METADATA_NOTES_KEY
        /// namespace.
        /// </summary>
        public const string METADATA_NOTES_REFSPEC = "refs/notes/" + METADATA_NOTES_KEY;

        public const string DEFAULT_REMOTE_NAME = "origin";
        public const string DEFAULT_BRANCH_NAME = "main";

        // paths
        public const string REFS_HEADS_PATH = "refs/heads/";
        public const string REFS_TAGS_PATH = "refs/tags/";
        public const string REMOTES_FOLDER = "remotes";
        public const string REFS_FOLDER = "refs";
        public const string GIT_FOLDER = ".git";
        /// <summary>
        /// This is static readonly rather than const because Path.Combine runs at type
        /// initialization and uses the platform's separator.
        /// </summary>
        public static readonly string CONFLICT_CACHE_DIRECTORY_NAME = Path.Combine(".zenranix-cache", "merging-diff");

        // other
        public const string GIT_IGNORE_FILE = ".gitignore";
        public const string GIT_ATTRIBUTES_FILE = ".gitattributes";
        public const string ZENRANIX_GIT_BACKUP_REMOTE = "zenranix-backup";
        public const string ZENRANIX_GIT_URI_SCHEME = "zenranix-git";

        // config
        public const string CONFIG_USER_GROUP = "user";
        public const string CONFIG_NAME = "name";
        public const string CONFIG_EMAIL = "email";
        /// <summary>
        /// These compose the dotted Git config keys "user.name" and "user.email".
        /// </summary>
        public static readonly string CONFIG_NAME_KEY = $"{CONFIG_USER_GROUP}.{CONFIG_NAME}";
        public static readonly string CONFIG_EMAIL_KEY = $"{CONFIG_USER_GROUP}.{CONFIG_EMAIL}";
    }
}
