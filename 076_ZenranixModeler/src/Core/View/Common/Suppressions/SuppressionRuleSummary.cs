/*
 * Holds the fields reported when a suppression rule is added and turns them into the string map
 * that analytics events send, under the keys error_type, context and source. Each enum value maps
 * to a fixed lowercase name. A value outside the handled cases throws InvalidOperationException
 * when Serialize runs, not when the summary is constructed.
 */
using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.Core.View.Common.Suppressions
{
    public class SuppressionRuleSummary
    {
        /// <summary>
        /// These are private get-only properties: they are fixed at construction and read only by
        /// Serialize.
        /// </summary>
        private string ErrorCode { get; }
        private SuppressionSummaryContext Context { get; }
        private SuppressionSummarySource Source { get; }

        public SuppressionRuleSummary(string errorCode, SuppressionSummaryContext context, SuppressionSummarySource source)
        {
            this.ErrorCode = errorCode;
            this.Context = context;
            this.Source = source;
        }

        /// <summary>
        /// The error code is stored as given, so a null code ends up as a null value under
        /// error_type.
        /// </summary>
        public Dictionary<string, string> Serialize()
        {
            return new Dictionary<string, string>
            {
                {
                    "error_type", this.ErrorCode
                },
                {
                    "context", SerializeContext()
                },
                {
                    "source", SerializeSource()
                }
            };
        }

        /// <summary>
        /// For example, Module becomes "module"; an undefined value cast from an integer falls to
        /// the default branch and throws.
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
                    throw new InvalidOperationException("Not a recognized SuppressionSummaryContext");
            }
        }

        private string SerializeSource()
        {
            switch (Source)
            {
                case SuppressionSummarySource.Form:
                    return "form";
                case SuppressionSummarySource.Menu:
                    return "menu";
                default:
                    throw new InvalidOperationException("Not a recognized SuppressionSummarySource");
            }
        }
    }
}
