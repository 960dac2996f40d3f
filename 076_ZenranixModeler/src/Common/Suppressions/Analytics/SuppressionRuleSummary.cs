/*
 * Holds an error code, a context and a source for a suppression rule and turns them into a
 * three-key string dictionary used as an analytics payload. Both enum values are mapped to fixed
 * lowercase names.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.Common.Suppressions.Analytics
{
    public class SuppressionRuleSummary
    {
        private string ErrorCode { get; }
        private SuppressionSummaryContext Context { get; }
        private SuppressionSummarySource Source { get; }

        public SuppressionRuleSummary(string errorCode, SuppressionSummaryContext context, SuppressionSummarySource source)
        {
            ErrorCode = errorCode;
            Context = context;
            Source = source;
        }

        /// <summary>
        /// Both enum mappings run while the dictionary is being built. An unmapped value throws
        /// InvalidOperationException here and no dictionary is returned. ErrorCode is stored as
        /// given, including null.
        /// </summary>
        public Dictionary<string, string> Serialize()
        {
            return new Dictionary<string, string>
            {
                { "error_type", ErrorCode },
                { "context", SerializeContext() },
                { "source", SerializeSource() }
            };
        }

        /// <summary>
        /// Any value outside the listed cases throws, for example an integer cast to the enum.
        /// Adding an enum member without a matching case here makes Serialize throw for that
        /// member.
        /// </summary>
        private string SerializeContext()
        {
            switch (Context)
            {
                case SuppressionSummaryContext.Document:
                    return "document";
                case SuppressionSummaryContext.Module:
                    return "module";
                case SuppressionSummaryContext.Project:
                    return "project";
                default:
                    throw new System.InvalidOperationException("Not a recognized SuppressionSummaryContext");
            }
        }

        /// <summary>
        /// Same rule as SerializeContext: only Form and Menu map to text, and any other value
        /// throws.
        /// </summary>
        private string SerializeSource()
        {
            switch (Source)
            {
                case SuppressionSummarySource.Form:
                    return "form";
                case SuppressionSummarySource.Menu:
                    return "menu";
                default:
                    throw new System.InvalidOperationException("Not a recognized SuppressionSummarySource");
            }
        }
    }
}
