/*
 * Base for member nodes whose warning text comes from their exposed member's checks. Subclasses
 * supply that member and a Refresh.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Integration
{
    public abstract class LegacyExposedMemberNode : LegacyElementNode
    {
        protected abstract ExposedMember ExposedMember { get; }

        protected LegacyExposedMemberNode(LegacyElementNode parent, IElement element)
            : base(parent, element, false)
        {
        }

        public override string WarningMessage
        {
            get
            {
                var problemDescriptions = new List<ProblemDescription>();
                ExposedMember.IsConsistent(problemDescriptions); // Populate problemDescriptions
                // Warnings are only collected when no consistency problem was found. Null is
                // returned when neither check reports anything.
                if (problemDescriptions.Any())
                {
                    return problemDescriptions.FirstOrDefault()?.Message;
                }

                ExposedMember.CollectWarnings(problemDescriptions);
                return problemDescriptions.FirstOrDefault()?.Message;
            }
        }

        public abstract void Refresh();
    }
}
