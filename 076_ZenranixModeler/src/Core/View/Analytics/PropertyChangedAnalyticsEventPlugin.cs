/*
 * Turns user edits into property-changed analytics events. In Init it subscribes to two sources:
 * transaction commits from the dialog manager and the static PropertyChangedNotifier. Both
 * handlers pass a delegate to the event manager, so the active document and the object names are
 * read only when the manager builds the event. Any exception raised while reading them is logged
 * by the manager and not thrown to the UI.
 */
using System.Reflection;
using Zenranix.Common;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Plugins;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.Properties;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.Analytics
{
    [Service]
    public class PropertyChangedAnalyticsEventPlugin : PluginBase<PropertyChangedAnalyticsEventPlugin>
    {
        private readonly IAnalyticsEventManager analyticsEventManager;
        private readonly IDialogManager dialogManager;
        private readonly IDocumentManager documentManager;
        public PropertyChangedAnalyticsEventPlugin(
            IAnalyticsEventManager analyticsEventManager,
            IDialogManager dialogManager,
            IDocumentManager documentManager)
        {
            this.analyticsEventManager = analyticsEventManager;
            this.dialogManager = dialogManager;
            this.documentManager = documentManager;
        }

        public override void Init()
        {
            base.Init();
            // The handlers are lambdas that are never removed, so each extra call to Init adds
            // another subscription and every change is then reported once more.
            dialogManager.TransactionCommitted += provider =>
            {
                // A commit whose undo manager reports no modification is skipped, so a dialog
                // committed without edits sends no event.
                if (!provider.GetUndoManager().IsModified)
                {
                    return;
                }
                analyticsEventManager.SendEvent(() =>
                {
                    var context = PropertyChangedAnalyticsEvent.Context.Dialog;
                    var documentType = GetStorageObjectName(documentManager.GetActiveDocument());
                    return new PropertyChangedAnalyticsEvent(context, GetStorageObjectName(provider), documentType);
                });
            };
            // Pane edits include the property name and group, taken from OriginalValue, while
            // dialog commits send only the object and document types.
            PropertyChangedNotifier.PropertyChanged += (documentObject, propertyInfo) =>
            {
                analyticsEventManager.SendEvent(() =>
                {
                    var context = PropertyChangedAnalyticsEvent.Context.Pane;
                    var documentType = GetStorageObjectName(documentManager.GetActiveDocument());
                    return new PropertyChangedAnalyticsEvent(
                        context, 
                        GetStorageObjectName(documentObject), 
                        documentType, 
                        propertyInfo.PropertyName.OriginalValue, 
                        propertyInfo.GroupName.OriginalValue);
                });
            };
        }

        /// <summary>
        /// Uses the SdkName of the ModelClassAttribute on the object's type and falls back to the
        /// plain type name when the attribute or its SdkName is missing. A null object gives null,
        /// for example when GetActiveDocument returns null.
        /// </summary>
        [CanBeNull]
        private static string GetStorageObjectName([CanBeNull] object storageObject)
        {
            var storageClassType = storageObject?.GetType();
            var storageClassAttribute = storageClassType?.GetCustomAttribute<Storage.ModelClassAttribute>();
            var storageClassName = storageClassAttribute?.SdkName ?? storageClassType?.Name;
            return storageClassName;
        }
    }
}
