/*
 * Carries the summary of one app template as a set of read-only values, fixed when the object is
 * built.
 */
using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.AppStoreConnector.DataSources
{
    public class AppTemplateOverviewDataSource
    {
        /// <summary>
        /// Each value is stored as given, with no checks, so any of them may be null.
        /// </summary>
        public AppTemplateOverviewDataSource(
            string title,
            long sortIndex,
            string description,
            string logoUrl,
            string modelerVersion,
            string uuid,
            IEnumerable<Tuple<string, string>> screenshotInfo)
        {
            Title = title;
            SortIndex = sortIndex;
            Description = description;
            LogoUrl = logoUrl;
            ModelerVersion = modelerVersion;
            Uuid = uuid;
            SchreenshotInfo = screenshotInfo;
        }

        public string Description { get; }

        public string LogoUrl { get; }

        public string ModelerVersion { get; }

        public string Uuid { get; }

        /// <summary>
        /// A long value used for ordering; this type only stores it and does nothing with it.
        /// </summary>
        public long SortIndex { get; }

        public string Title { get; }

        /// <summary>
        /// Returns the same sequence that was passed in; it is not copied or enumerated here.
        /// </summary>
        public IEnumerable<Tuple<string, string>> SchreenshotInfo { get; }
    }
}
