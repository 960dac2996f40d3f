/*
 * Reports what can be done with one attribute by combining flags from three places: its value
 * object (container.Value), the capabilities and source of the entity that owns it
 * (container.Container), and its own name, type and identifier. Nothing is cached; each property
 * reads through the container on every access, so answers follow later model edits. The editing
 * properties mostly AND a value-level permission with the entity's CanEdit. CanWrite runs an
 * ordered series of checks and returns the first failure it hits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Utility;

using System.Diagnostics.CodeAnalysis;

namespace Zenranix.Modeler.DomainModels
{
    public class AttributeCapabilities : IAttributeCapabilities
    {
        /// <summary>
        /// The attribute being described; every property below dereferences it when read.
        /// </summary>
        private readonly IAttr container;

        // non-writable attributes less hardcoded but without first instanciating the sdk object
        private static readonly List<string> NON_WRITABLE_ATTRIBUTES = new List<string>
        {
            "System.FileDocument.HasContents",
            "System.Image.PublicThumbnailPath"
        };


        #region Constructors

        /// <summary>
        /// Only stores the reference; nothing is checked until a property is read.
        /// </summary>
        public AttributeCapabilities(IAttr container)
        {
            this.container = container;
        }

        #endregion

        #region IAttributeCapabilities Members

        public Result IsFilterable
        {
            get { return container.Value.IsFilterable; }
        }

        public Result IsSortable
        {
            get { return container.Value.IsSortable; }
        }

        public bool CanDeleteFromModel
        {
            get { return container.Value.CanDeleteFromModel; }
        }

        public bool CanBeUsedInOql
        {
            // All four conditions must hold. A calculated attribute already fails here through
            // IsFilterable, because CalculatedValue refuses filtering.
            get { return container.Container.Capabilities.CanBeUsedInOql.Successful && IsFilterable.Successful && IsSortable.Successful && !container.IsCalculated; }
        }

        public bool CanEdit
        {
            // Unlike CanEditName and CanEditLocalize, this also refuses attributes of remote
            // entities.
            get { return container.Value.CanEdit && container.Container.Capabilities.CanEdit && !container.Container.IsRemote; }
        }

        /// <summary>
        /// Determines wether the string maximumLength can be edited
        /// </summary>
        public bool CanEditStringLength
        {
            // A MappedValue decides for itself (false unless a subclass overrides); any other
            // value kind falls back to the general CanEdit answer.
            get { return(container.Value as MappedValue)?.CanEditStringLength ?? CanEdit; }
        }

        public bool CanEditName
        {
            get { return container.Value.CanEditName && container.Container.Capabilities.CanEdit; }
        }

        public bool CanEditLocalize
        {
            get { return container.Container.Capabilities.CanEdit && container.Value.CanEditLocalize; }
        }

        public bool CanEditDocumentation
        {
            get { return container.Container.Capabilities.CanEdit; }
        }

        public bool CanEditDefaultValue
        {
            get { return container.Container.Capabilities.CanEdit; }
        }

        /// <summary>
        /// Check if this attribute can be written directly to the database, and provide a 'why not otherwise'?.
        /// not an exhaustive check
        /// </summary>
        public Result CanWrite
        {
            get
            {
                // The checks run in this order and the first match decides the reason. The name
                // comparison is exact and case-sensitive.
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
                if (NON_WRITABLE_ATTRIBUTES.Contains(container.Identifier.ToString()))
                {
                    return Result.Failure(", because it is a system attribute");
                }
                // For a remote entity whose source allows local create or change, this test is
                // skipped entirely. For every other source the cast yields null, so "!= true"
                // holds and the value must be updatable or creatable; being either one is enough
                // to pass.
                if ((container.Container.Source as RemoteEntitySource)?.AllowCreateChangeLocally != true
                    && container.Value != null 
                    && !container.Value.IsUpdatable
                    && !container.Value.IsCreatable)
                {
                    return Result.Failure(", because it is not writable");
                }

                return Result.Success();
            }
        }

        #endregion
    }
}
