/*
 * Describes a business event definition: service name, event name prefix, description, summary and
 * the list of channels it offers. It sits under a BusinessEventService, which holds it through its
 * Definition property. Each Channel in turn holds Messages, so the model nests service,
 * definition, channel, message and attribute. All five members are model properties kept in
 * wrappers created in the constructor.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Undo;
using System.Collections.Generic;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.BusinessEvents.Model
{
    [ModelClass("BusinessEvents", "BusinessEventDefinition", SdkName = "BusinessEvents$BusinessEventDefinition")]
    public sealed class BusinessEventDefinition : DocumentObject<BusinessEventService>
    {
        #region Fields
        readonly UndoAware<string> _serviceName;
        readonly UndoAware<string> _eventNamePrefix;
        readonly UndoAware<string> _description;
        readonly UndoAware<string> _summary;
        /// <summary>
        /// Only the list field has no matching DEFAULT constant; it simply starts with no entries.
        /// </summary>
        readonly UndoAwareList<Channel> channels;

        public const string DEFAULT_SERVICE_NAME = "";
        public const string DEFAULT_EVENT_NAME_PREFIX = "";
        public const string DEFAULT_DESCRIPTION = "";
        public const string DEFAULT_SUMMARY = "";
        #endregion

        #region Construction
        /// <summary>
        /// Each wrapper is created with this definition as owner and its DEFAULT constant as start
        /// value, so a fresh definition reads as four empty strings and no channels before anything
        /// is set.
        /// </summary>
        public BusinessEventDefinition(BusinessEventService container) : base(container)
        {
            _serviceName = new UndoAware<string>(this, DEFAULT_SERVICE_NAME);
            _eventNamePrefix = new UndoAware<string>(this, DEFAULT_EVENT_NAME_PREFIX);
            _description = new UndoAware<string>(this, DEFAULT_DESCRIPTION);
            _summary = new UndoAware<string>(this, DEFAULT_SUMMARY);

            channels = new UndoAwareList<Channel>(this);
        }
        #endregion

        #region Properties
        [ModelProperty("ServiceName", RetentionType.Document, SdkName = "serviceName")]
        public string ServiceName
        {
            get { return _serviceName.Value; }
            // Setters pass values through with no check, unlike MessageAttribute.AttributeType,
            // which rejects null.
            set { _serviceName.Value = value; }
        }

        [ModelProperty("EventNamePrefix", RetentionType.Document, SdkName = "eventNamePrefix")]
        public string EventNamePrefix
        {
            get { return _eventNamePrefix.Value; }
            set { _eventNamePrefix.Value = value; }
        }

        [ModelProperty("Description", RetentionType.Document, SdkName = "description")]
        public string Description
        {
            get { return _description.Value; }
            set { _description.Value = value; }
        }

        [ModelProperty("Summary", RetentionType.Document, SdkName = "summary")]
        public string Summary
        {
            get { return _summary.Value; }
            set { _summary.Value = value; }
        }

        [ModelProperty("Channels", RetentionType.Document, SdkName = "channels")]
        public IList<Channel> Channels
        {
            // Returns the live list, so adding a Channel here changes the stored definition
            // directly; there is no setter, so the list itself can't be swapped.
            get { return channels; }
        }
        #endregion
    }
}
