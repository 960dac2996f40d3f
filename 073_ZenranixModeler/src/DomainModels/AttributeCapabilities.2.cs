/*
 * Answers what may be done with a single attribute. Each property reads the attribute's value
 * kind, type and name, or its entity's capabilities, at the time of the call, and nothing is
 * cached. CanWrite returns a Result whose failure text starts with ", because", so it reads as the
 * end of a larger message.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels
{
    public class AttributeCapabilities : IAttributeCapabilities
    {
        public AttributeCapabilities(IAttr container)
        {
            this.container = container;
        }

        public bool IsFilterable
        {
            get
            {
                return container.Value.IsFilterable;
            }
        }

        public bool IsSortable
        {
            get
            {
                return container.Value.IsSortable;
            }
        }

        public bool CanDeleteFromModel
        {
            get
            {
                return container.Value.CanDeleteFromModel;
            }
        }

        public bool CanBeUsedInOql
        {
            get
            {
                // The entity must allow query use, and then either both filtering and sorting must
                // be possible or the attribute must be calculated. For example, a calculated
                // attribute that is not filterable still passes.
                return container.Container.Capabilities.CanBeUsedInOql.Successful && (IsFilterable && IsSortable || container.IsCalculated);
            }
        }

        public bool CanEdit
        {
            get
            {
                // Unlike the name and documentation edits, general editing is also refused when
                // the entity is remote.
                return container.Container.Capabilities.CanEdit && !container.Container.IsRemote;
            }
        }

        public bool CanEditName
        {
            get
            {
                return container.Container.Capabilities.CanEdit;
            }
        }

        public bool CanEditDocumentation
        {
            get
            {
                return container.Container.Capabilities.CanEdit;
            }
        }

        public Result CanWrite
        {
            get
            {
                // Checks run in order and the first match wins. For example, an auto-number
                // attribute named "createdDate" reports the system attribute message.
                if (container.Name == "createdDate" || container.Name == "changedDate")
                {
                    return Result.Failure(", because it is a system attribute");
                }
                if (container.Type is AutoNumberAttributeType)
                {
                    return Result.Failure(", because it is an auto-generated number");
                }
                if (container.Value is CalculatedValue)
                {
                    return Result.Failure(", because it is calculated by a microflow");
                }
                // Matches the full identifier text, such as "System.FileDocument.HasContents", not
                // just the attribute name.
                if (AttributeCapabilities.NON_WRITABLE_ATTRIBUTES.Contains(container.Identifier.ToString()))
                {
                    return Result.Failure(", because it is a system attribute");
                }
                // When no rule above applies, the entity's own write permission decides.
                return container.Container.Capabilities.CanWriteAttributes;
            }
        }

        private readonly IAttr container;

        private static readonly List<string> NON_WRITABLE_ATTRIBUTES = new List<string>
        {
            "System.FileDocument.HasContents",
            "System.Image.PublicThumbnailPath"
        };
    }
}
