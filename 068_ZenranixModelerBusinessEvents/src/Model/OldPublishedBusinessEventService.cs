/*
 * Forms a named document describing an event service: service name, event name prefix, version,
 * description, summary and a list of OldPublishedChannel entries. It uses the same property names
 * as BusinessEventDefinition plus Version, with OldPublishedChannel in place of Channel. It is a
 * document of its own rather than an object inside a BusinessEventService. It is marked Obsolete
 * and stores every property with RetentionType.Privilege. Its C# names carry an Old prefix while
 * the model names keep the plain ones.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Undo;
using System.Collections.Generic;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.BusinessEvents.Model
{
    [ModelClass("BusinessEvents", "PublishedBusinessEventService", SdkName = "BusinessEvents$PublishedBusinessEventService")]
    [Obsolete]
    public class OldPublishedBusinessEventService : NamedDocument
    {
        #region Fields
        readonly UndoAware<string> _serviceName;
        readonly UndoAware<string> _eventNamePrefix;
        readonly UndoAware<string> _version;
        readonly UndoAware<string> _description;
        readonly UndoAware<string> _summary;
        readonly UndoAwareList<OldPublishedChannel> channels;

        public const string DEFAULT_SERVICE_NAME = "";
        public const string DEFAULT_EVENT_NAME_PREFIX = "";
        public const string DEFAULT_VERSION = "";
        public const string DEFAULT_DESCRIPTION = "";
        public const string DEFAULT_SUMMARY = "";
        #endregion

        #region Construction
        /// <summary>
        /// All five strings start empty through their DEFAULT constants, and the channel list
        /// starts with no entries.
        /// </summary>
        public OldPublishedBusinessEventService(IFolder container, string name) : base(container, name)
        {
            _serviceName = new UndoAware<string>(this, DEFAULT_SERVICE_NAME);
            _eventNamePrefix = new UndoAware<string>(this, DEFAULT_EVENT_NAME_PREFIX);
            _version = new UndoAware<string>(this, DEFAULT_VERSION);
            _description = new UndoAware<string>(this, DEFAULT_DESCRIPTION);
            _summary = new UndoAware<string>(this, DEFAULT_SUMMARY);

            channels = new UndoAwareList<OldPublishedChannel>(this);
        }

        /// <summary>
        /// Marked as used implicitly; it forwards to the public constructor with an empty name, so
        /// the wrappers are created the same way.
        /// </summary>
        [UsedImplicitly]
        OldPublishedBusinessEventService(IFolder container) : this(container, "")
        {

        }
        #endregion

        #region Properties
        /// <summary>
        /// The ModelProperty name stays ServiceName while the C# name is OldServiceName; changing
        /// the attribute's first argument changes the name this property is mapped to, not just the
        /// code name.
        /// </summary>
        [ModelProperty("ServiceName", RetentionType.Privilege, SdkName = "serviceName")]
        public string OldServiceName
        {
            get { return _serviceName.Value; }
            set { _serviceName.Value = value; }
        }

        [ModelProperty("EventNamePrefix", RetentionType.Privilege, SdkName = "eventNamePrefix")]
        public string OldEventNamePrefix
        {
            get { return _eventNamePrefix.Value; }
            set { _eventNamePrefix.Value = value; }
        }

        [ModelProperty("Version", RetentionType.Privilege, SdkName = "version")]
        public string OldVersion
        {
            get { return _version.Value; }
            set { _version.Value = value; }
        }

        [ModelProperty("Description", RetentionType.Privilege, SdkName = "description")]
        public string OldDescription
        {
            get { return _description.Value; }
            set { _description.Value = value; }
        }

        [ModelProperty("Summary", RetentionType.Privilege, SdkName = "summary")]
        public string OldSummary
        {
            get { return _summary.Value; }
            set { _summary.Value = value; }
        }

        /// <summary>
        /// Exposes the live list with no setter; the element type, OldPublishedChannel, is not the
        /// Channel used by BusinessEventDefinition.
        /// </summary>
        [ModelProperty("Channels", RetentionType.Privilege, SdkName = "channels")]
        public IList<OldPublishedChannel> OldChannels
        {
            get { return channels; }
        }
        #endregion
    }
}
