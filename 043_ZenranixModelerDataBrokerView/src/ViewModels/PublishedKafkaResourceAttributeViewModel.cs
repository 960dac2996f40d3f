/*
 * Holds the editable state of one attribute row in a published Kafka resource form. One
 * constructor starts from a domain attribute that is not yet exposed. The other wraps an existing
 * published attribute, marks it exposed and records whether its domain attribute still exists.
 * Edits stay in these fields until the owning resource view model copies them back. Turning Expose
 * off asks for confirmation when metadata would be lost.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.ViewModels;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DataBroker.View.ViewModels
{
    public class PublishedKafkaResourceAttributeViewModel : ViewModel
    {
        private readonly IDialogs dialogs;

        public PublishedKafkaResourceAttributeViewModel(IDialogs dialogs, IAttr attribute) {
            this.dialogs = dialogs;
            AttributeId = attribute.Identifier;
            AttributeTypeAsString = AttrUtil.GetTypeAsString(attribute);
            // A fresh row starts unexposed with blank metadata, and its exposed name defaults to
            // the attribute's own name, so HasMetadata is false until the user edits something.
            summary = "";
            description = "";
            expose = false;
            exposedName = attribute.Name;
            ExistsInDomainModel = true;
        }

        public PublishedKafkaResourceAttributeViewModel(IDialogs dialogs, PublishedKafkaResourceAttribute publishedKafkaResourceAttribute) {
            this.dialogs = dialogs;
            PublishedResourceAttribute = publishedKafkaResourceAttribute;
            AttributeId = publishedKafkaResourceAttribute.AttributeId;
            AttributeTypeAsString = publishedKafkaResourceAttribute.Attribute?.GetTypeAsString();
            summary = publishedKafkaResourceAttribute.Summary;
            description = publishedKafkaResourceAttribute.Description;
            expose = true;
            exposedName = publishedKafkaResourceAttribute.ExposedName;
            // A published attribute whose domain attribute has been removed still gets a row. It
            // is marked as missing so validation can report it.
            ExistsInDomainModel = publishedKafkaResourceAttribute.Attribute != null;
        }

        public AttributeIdentifier AttributeId { get; }
        public PublishedKafkaResourceAttribute PublishedResourceAttribute { get; }
        public bool ExistsInDomainModel { get; }
        public string AttributeTypeAsString { get; }

        /// <summary>
        /// Because &amp;&amp; binds tighter than ||, a renamed exposed name counts only if it is
        /// not blank. Example: attribute "Code" with blank summary and description gives false for
        /// "Code" and true for "CustomerCode".
        /// </summary>
        public bool HasMetadata =>
            !string.IsNullOrWhiteSpace(Summary) || !string.IsNullOrWhiteSpace(Description) || ExposedName != AttributeId.Name && !string.IsNullOrWhiteSpace(ExposedName);

        private string exposedName;
        public string ExposedName
        {
            get => exposedName;
            set => SetField(ref exposedName, value);
        }

        private bool expose;
        public bool Expose
        {
            get => expose;
            set
            {
                // The question is asked only when switching from exposed to unexposed while
                // metadata exists. If the user declines, the field is left as is and Expose is
                // re-notified so a bound checkbox reverts.
                if (expose && !value && HasMetadata && !dialogs.AskQuestion("The published attribute contains a summary, description, or exposed name. If you close the resource form and the attribute is not exposed this metadata is lost. Do you want to continue?")) {
                    OnPropertyChanged(nameof(Expose));
                    return;
                }
                SetField(ref expose, value);
            }
        }

        private string summary;
        public string Summary
        {
            get => summary;
            set => SetField(ref summary, value);
        }

        private string description;
        public string Description
        {
            get => description;
            set => SetField(ref description, value);
        }

        /// <summary>
        /// A row that is not exposed is always valid. An exposed row needs its domain attribute to
        /// exist and a name that passes the strict 255-length naming rule.
        /// </summary>
        public bool IsValid => !Expose || ExistsInDomainModel && NameUtil.IsValidName(NameConfig.StrictMaxLength255, ExposedName).Successful;
        /// <summary>
        /// Messages are checked in order: a missing attribute is reported before a bad name, and
        /// the result is empty when both checks pass. Expose is not considered here.
        /// </summary>
        public string ValidationErrors => !ExistsInDomainModel
            ? "Attribute no longer exists in domain model."
            : NameUtil.IsValidName(NameConfig.StrictMaxLength255, ExposedName).Failed
                ? "Exposed name does not meet naming requirements. The name should follow the same requirements as the attribute names in the domain model."
                : "";
    }
}
