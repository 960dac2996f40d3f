/*
 * Reads and writes the Git user name and email through the LibGit2Sharp configuration. The global
 * forms build a configuration from the user-level files without a repository and dispose it after
 * use. The repository form asks that repository's own configuration.
 */
namespace Zenranix.Modeler.VersionControl.Git.Settings
{
    using System;
    using LibGit2Sharp;
    using Zenranix.Common;
    using Zenranix.Modeler.Utility;

    [Service]
    class GitConfigurationWrapper : IGitConfigurationWrapper
    {
        public ValueTuple<string, string> ReadCredentials()
        {
            using (global::LibGit2Sharp.Configuration config = global::LibGit2Sharp.Configuration.BuildFrom(null))
            {
                // A missing key gives null instead of an exception, and a present value has its
                // surrounding whitespace trimmed.
                var name = config.Get<string>(GitConstants.CONFIG_NAME_KEY, ConfigurationLevel.Global)?.Value.Trim();
                var email = config.Get<string>(GitConstants.CONFIG_EMAIL_KEY, ConfigurationLevel.Global)?.Value.Trim();
                return new ValueTuple<string, string>(name, email);
            }
        }

        public ValueTuple<string, string> ReadCredentialsFromRepository(IRepository repository)
        {
            // With no level given, a value can come from any level the repository's configuration
            // covers, not only from the global one.
            var name = repository.Config.Get<string>(GitConstants.CONFIG_NAME_KEY)?.Value.Trim();
            var email = repository.Config.Get<string>(GitConstants.CONFIG_EMAIL_KEY)?.Value.Trim();
            return new ValueTuple<string, string>(name, email);
        }

        public void WriteGlobalUserInfo(string username, string email)
        {
            using (global::LibGit2Sharp.Configuration config = global::LibGit2Sharp.Configuration.BuildFrom(null))
            {
                SafeSetGlobalConfigValue(config, GitConstants.CONFIG_NAME_KEY, username);
                SafeSetGlobalConfigValue(config, GitConstants.CONFIG_EMAIL_KEY, email);
            }
        }

        static void SafeSetGlobalConfigValue([NotNull] global::LibGit2Sharp.Configuration config, [NotNull] string key, [CanBeNull] string value)
        {
            Validate.ArgumentNotNull(key, nameof(key));
            // A null value leaves the existing entry untouched, so writing only a name keeps the
            // stored email.
            if (value != null)
            {
                config.Set(key, value, ConfigurationLevel.Global);
            }
        }
    }
}
