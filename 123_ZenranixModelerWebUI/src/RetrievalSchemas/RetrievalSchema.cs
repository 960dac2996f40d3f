/*
 * Model element recording a widget name and the associations a retrieval uses, both kept in
 * undo-aware storage. Create builds an instance with a null container, sets its id and name, and
 * copies in the given associations.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.WebUI.RetrievalSchemas
{
    [ModelClass("Forms", "RetrievalSchema", SdkName = "Pages$RetrievalSchema")]
    public sealed class RetrievalSchema : DocumentObject<IDocumentObject>
    {
        private readonly UndoAwareList<string> usedAssociations;
        private readonly UndoAware<string> _widgetName;

        /// <summary>
        /// Initial widget name for instances built by the private constructor.
        /// </summary>
        public const string DEFAULT_WIDGET_NAME = "";

        private RetrievalSchema(IDocumentObject container)
            : base(container)
        {
            usedAssociations = new UndoAwareList<string>(this);
            _widgetName = new UndoAware<string>(this, DEFAULT_WIDGET_NAME);
        }          

        /// <summary>
        /// Getter only: it hands out the undo-aware list itself, so callers change its contents in
        /// place rather than replacing it.
        /// </summary>
        [ModelProperty("UsedAssociations", RetentionType.Hash, SdkName = "usedAssociations")]
        public IList<string> UsedAssociations
        {
            get
            {
                return usedAssociations;
            }
        }

        [ModelProperty("WidgetName", RetentionType.Hash, SdkName = "widgetName")]
        public string WidgetName
        {
            get
            {
                return _widgetName.Value;
            }
            set
            {
                _widgetName.Value = value;
            }
        }

        public static RetrievalSchema Create(Guid id, string friendlyId, IEnumerable<string> usedAssociations)
        {
            var result = new RetrievalSchema(null) { ID = id, WidgetName = friendlyId };
            // Associations are appended after the initializer has set ID and WidgetName.
            result.UsedAssociations.AddRange(usedAssociations);
            return result;
        }
    }
}
