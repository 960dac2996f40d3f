// The base of the list values the exporter builds for a converted list widget, written from its callers (FlowObjectListValue, OfflineObjectListValue).
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.WebUI.PluginWidgets.Export;

namespace Zenranix.Modeler.WebUI.PluginWidgets.PropertyValues.ListValues
{
    /// <summary>
    /// A list of objects of one entity for the client: how many it fetches at first and how often
    /// (in seconds, 0 for never) it refreshes; subclasses write where the objects come from.
    /// </summary>
    [Zenranix.Modeler.Storage.ModelClass("PluginWidgets", "ObjectListValue")]
    internal abstract class ObjectListValue : PropertyValue
    {
        protected ObjectListValue(IDocumentObject container, int defaultAmount, int refreshTime) : base(container)
        {
            DefaultAmount = defaultAmount;
            RefreshTime = refreshTime;
        }

        public int DefaultAmount { get; }

        public int RefreshTime { get; }

        /// <summary>
        /// Writes the settings every object list shares: its entity, page size and refresh time.
        /// </summary>
        protected void WriteObjectListProperties(EntityIdentifier entityId, IJsObjectWriter paramWriter)
        {
            paramWriter.Property("entity").WriteValue(entityId.FullName);
            paramWriter.Property("defaultAmount").WriteValue(DefaultAmount);
            paramWriter.Property("refreshTime").WriteValue(RefreshTime);
        }
    }
}
