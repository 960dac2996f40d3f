/*
 * Forms a named document holding a version string, a contract string and the list of
 * OldConsumedBusinessEvents; each event in that list takes this service as its container. It is
 * marked Obsolete. Its properties carry an Old prefix while the model names do not, and every
 * property uses RetentionType.Privilege.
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
    [ModelClass("BusinessEvents", "ConsumedBusinessEventService", SdkName = "BusinessEvents$ConsumedBusinessEventService")]
    [Obsolete]
    public class OldConsumedBusinessEventService : NamedDocument
    {
        #region Fields
        readonly UndoAware<string> _version;
        readonly UndoAware<string> _contract;
        readonly UndoAwareList<OldConsumedBusinessEvent> businessEvents;

        public const string DEFAULT_VERSION = "";
        public const string DEFAULT_CONTRACT = "";
        #endregion

        #region Construction
        public OldConsumedBusinessEventService(IFolder container, string name) : base(container, name)
        {
            // Both strings start empty and the event list starts with no entries.
            _version = new UndoAware<string>(this, DEFAULT_VERSION);
            _contract = new UndoAware<string>(this, DEFAULT_CONTRACT);

            businessEvents = new UndoAwareList<OldConsumedBusinessEvent>(this);
        }

        /// <summary>
        /// Marked as used implicitly; it forwards to the public constructor with an empty name.
        /// </summary>
        [UsedImplicitly]
        OldConsumedBusinessEventService(IFolder container) : this(container, "")
        {

        }
        #endregion

        #region Properties
        [ModelProperty("Version", RetentionType.Privilege, SdkName = "version")]
        public string OldVersion
        {
            get { return _version.Value; }
            set { _version.Value = value; }
        }

        [ModelProperty("Contract", RetentionType.Privilege, SdkName = "contract")]
        public string OldContract
        {
            get { return _contract.Value; }
            set { _contract.Value = value; }
        }

        [ModelProperty("BusinessEvents", RetentionType.Privilege, SdkName = "businessEvents")]
        public IList<OldConsumedBusinessEvent> OldBusinessEvents
        {
            // Returns the live list; there is no setter, so events are added and removed on this
            // instance.
            get { return businessEvents; }
        }
        #endregion
    }
}
