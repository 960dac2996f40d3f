/*
 * Base class for nodes in the exposed-member tree. Subclasses supply the ExposedMember, and the
 * published properties read and write through to it, so editing a node changes the underlying
 * member at once. The base constructor always passes false as the import flag. WarningMessage
 * shows consistency problems in preference to other warnings.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Integration
{
    public abstract class ExposedMemberNode : ElementNode
    {
        protected abstract ExposedMember ExposedMember { get; }

        /// <summary>
        /// Subclasses use this to sync their member's children; ExposedEntityBaseNode calls it on
        /// checked child nodes.
        /// </summary>
        public abstract void Refresh();

        protected ExposedMemberNode(ElementNode parent, IElement element)
            : base(parent, element, false)
        {}

        #region Published Properties

        public string ExternalName
        {
            get
            {
                return ExposedMember.ExternalName;
            }
            set
            {
                ExposedMember.ExternalName = value;
            }
        }

        /// <summary>
        /// Read-only; the default names come from the member and cannot be set through the node.
        /// </summary>
        public string DefaultExternalName => ExposedMember.DefaultExternalName;

        public string ExternalItemName
        {
            get
            {
                return ExposedMember.ExternalItemName;
            }
            set
            {
                ExposedMember.ExternalItemName = value;
            }
        }

        public string DefaultExternalItemName => ExposedMember.DefaultExternalItemName;

        public string Documentation
        {
            get
            {
                return ExposedMember.Documentation;
            }
            set
            {
                ExposedMember.Documentation = value;
            }
        }

        public string Example
        {
            get
            {
                return ExposedMember.Example;
            }
            set
            {
                ExposedMember.Example = value;
            }
        }

        public override string WarningMessage
        {
            get
            {
                // A fresh list is built on every read, so the message always reflects the member's
                // current state.
                List<ProblemDescription> warnings = new List<ProblemDescription>();

                // IsConsistent adds its problems to the list. If any exist, the first one is
                // returned and the other warnings are never collected.
                ExposedMember.IsConsistent(warnings);
                if (warnings.Any())
                {
                    return warnings.FirstOrDefault()?.Message;
                }

                // This runs only when the list is empty, so it returns the first collected
                // warning, or null when there is none.
                ExposedMember.CollectWarnings(warnings);
                return warnings.FirstOrDefault()?.Message;
            }
        }
        #endregion
    }
}
