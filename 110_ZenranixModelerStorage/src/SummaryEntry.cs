/*
 * Pairs a Type with a delegate that produces a summary string for an MprObject. Both values are
 * fixed at construction and exposed as read-only properties.
 */
using System;
using Zenranix.Modeler.Storage.Mpr;

namespace Zenranix.Modeler.Storage
{
    public class SummaryEntry
    {
        private readonly Type type;
        private readonly Func<MprObject, string> getSummary;

        public SummaryEntry(Type type, Func<MprObject, string> getSummary)
        {
            this.type = type;
            this.getSummary = getSummary;
        }

        // ReSharper disable once UnusedMember.Global
        public Type Type
        {
            get { return this.type; }
        }

        public Func<MprObject, string> GetSummary
        {
            get { return this.getSummary; }
        }
    }
}
