/*
 * Model classes for URL segments that are bound to a page parameter. ParameterAttributeUrlSegment
 * also points at an attribute of that parameter, while ParameterIdUrlSegment points at the
 * parameter alone. Both are persisted through ModelProperty attributes with string retention. They
 * report their references to usage collection: the attribute through the AddUsageCallback and the
 * page parameter as a local usage. The property setters reject null, but the constructors leave
 * the fields unset, so values must be assigned through the properties before usages are collected.
 */
using System;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Url;
using Zenranix.ModelSDK.Structures;

namespace Zenranix.Modeler.WebUI.Pages;

[ModelClass("Forms", "ParameterAttributeUrlSegment", SdkName = "Pages$ParameterAttributeUrlSegment")]
public sealed class ParameterAttributeUrlSegment : UrlSegment, IHasUsages, IHasLocalUsages
{
    private LocalIdentifier<PageParameter> pageParameterId;
    private AttributeIdentifier attributeId;

    [ModelProperty("PageParameter", RetentionType.String, SdkName = "pageParameter")]
    public LocalIdentifier<PageParameter> PageParameterId
    {
        get { return pageParameterId; }
        set
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            pageParameterId = value;
        }
    }

    [ModelProperty("Attribute", RetentionType.String, SdkName = "attribute")]
    public AttributeIdentifier AttributeId
    {
        get { return attributeId; }
        set
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            attributeId = value;
        }
    }

    public ParameterAttributeUrlSegment(IDocumentObject container)
        : base(container)
    {
        // Both identifiers start unset, and the usage methods pass them on unchanged, so set them
        // through the properties first.
        pageParameterId = null!;
        attributeId = null!;
    }

    public void CollectUsages(AddUsageCallback addUsage)
    {
        // Only the attribute goes to the global callback, under the label "Attribute"; the page
        // parameter is reported separately in CollectLocalUsages.
        addUsage.Invoke(this, AttributeId, "Attribute");
    }

    public void CollectLocalUsages(LocalUsages localUsages)
    {
        localUsages.Add(this, "Page parameter", PageParameterId);
    }
}

[ModelClass("Forms", "ParameterIdUrlSegment", SdkName = "Pages$ParameterIdUrlSegment")]
public sealed class ParameterIdUrlSegment : UrlSegment, IHasLocalUsages
{
    private LocalIdentifier<PageParameter> pageParameterId;

    [ModelProperty("PageParameter", RetentionType.String, SdkName = "pageParameter")]
    public LocalIdentifier<PageParameter> PageParameterId
    {
        get { return pageParameterId; }
        set
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            pageParameterId = value;
        }
    }

    public ParameterIdUrlSegment(IDocumentObject container)
        : base(container)
    {
        // Starts unset, like the attribute variant; assign PageParameterId before collecting local
        // usages.
        pageParameterId = null!;
    }

    public void CollectLocalUsages(LocalUsages localUsages)
    {
        localUsages.Add(this, "Page parameter", PageParameterId);
    }
}
