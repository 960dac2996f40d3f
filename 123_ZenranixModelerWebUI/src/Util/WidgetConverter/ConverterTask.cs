/*
 * Builds a new custom widget of the converter's target type from one source widget and collects
 * warnings along the way. Convert creates the target in the source's container, then copies the
 * shared settings (name, tab index, appearance, visibility, editability, label), then the mapped
 * properties. Both steps add to one warning list owned by the task, and Convert returns that list
 * with the widget. A mapped item is written only if it passes validation, its key exists on the
 * target type, it is enabled and it has a getter.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets;

namespace Zenranix.Modeler.WebUI.Util.WidgetConverter
{
    internal class ConverterTask<T> where T : Widget
    {
        private readonly WidgetConverterBase<T> converter;
        private readonly T sourceWidget;
        /// <summary>
        /// Never cleared, so a second call to Convert adds its warnings to the same list.
        /// </summary>
        private readonly IList<IWidgetConversionWarning> warningList = new List<IWidgetConversionWarning>();

        public ConverterTask(WidgetConverterBase<T> converter, T sourceWidget)
        {
            this.converter = converter;
            this.sourceWidget = sourceWidget;
        }

        public (CustomWidget Widget, IList<IWidgetConversionWarning> WarningList) Convert()
        {
            return (ConvertAction(), warningList);
        }

        private CustomWidget ConvertAction()
        {
            // The result is cast to CustomWidget, so the instantiator must return one for the
            // target type.
            var newWidget = (CustomWidget)WidgetInstantiator.InstantiateWidget(sourceWidget.Container, converter.GetTargetType());

            MoveCommonPropertiesTo(newWidget);
            // Mapped values are written after the common settings, so GetValue already sees the
            // copied name, appearance and settings on the target.
            CopyProperties(newWidget);

            return newWidget;
        }

        private static bool TargetPropertyExists(CustomWidgetType targetType, ConversionMapItem<T> mapItem)
        {
            // Matches only on an exact key among the property types of the target's object type.
            return targetType.ObjectType.PropertyTypes.Any(t => t.Key == mapItem.TargetKey);
        }

        private void MoveCommonPropertiesTo(CustomWidget newWidget)
        {
            newWidget.Name = sourceWidget.Name;
            newWidget.TabIndex = sourceWidget.TabIndex;

            var designPropertyErrorList = newWidget.Appearance.TryCopyFrom(sourceWidget.Appearance, converter.DesignItemMap);

            var excludedList = converter.MoveCustomDesignProperties(sourceWidget, newWidget);

            // Errors for keys the converter moved itself are dropped; every other failed design
            // item becomes a warning.
            designPropertyErrorList.Where(w => !excludedList.Contains(w.Value.Key)).ForEach(e =>
            {
                warningList.Add(new DesignPropertyWarning(e));
            });

            if (sourceWidget is ConditionallyVisibleWidget { ConditionalVisibilitySettings: not null } conditionallyVisibleWidget)
            {
                // The copy is made for newWidget, so the settings belong to the new widget, not
                // the source.
                newWidget.ConditionalVisibilitySettings = conditionallyVisibleWidget.ConditionalVisibilitySettings.MakeCopy(newWidget);
            }

            if (sourceWidget is ConditionallyEditableWidget { ConditionalEditabilitySettings: not null } conditionallyEditableWidget)
            {
                // Editable is copied only when editability settings exist as well.
                newWidget.Editable = conditionallyEditableWidget.Editable;
                newWidget.ConditionalEditabilitySettings = conditionallyEditableWidget.ConditionalEditabilitySettings.MakeCopy(newWidget);
            }

            if (sourceWidget is InputWidget { ShowLabel: true } inputWidget)
            {
                // The label template is copied only when the source shows its label.
                newWidget.LabelTemplate = inputWidget.LabelTemplate.MakeCopy(newWidget);
            }
        }

        private void CopyProperties(CustomWidget targetWidget)
        {
            GetConvertibleProperties(targetWidget)
                .ForEach(mapItem =>
                {
                    SetWidgetValue(targetWidget, mapItem.TargetKey, mapItem.GetValue(sourceWidget, targetWidget));
                });
        }

        private void SetWidgetValue(CustomWidget customWidget, string propertyKey, object value)
        {
            var updateResult = PropertyConverterHelper.SetWidgetValue(customWidget, propertyKey, value);
            if (updateResult.Failed)
            {
                // The value's type name is reported, or null when the value is null.
                warningList.Add(new PropertyValueMismatch(propertyKey, updateResult.ErrorMessage, value?.GetType().ToString()));
            }
        }

        private IEnumerable<ConversionMapItem<T>> GetConvertibleProperties(CustomWidget targetWidget)
        {
            var convertList = new List<ConversionMapItem<T>>();
            var itemMap = converter.GetItemMap(sourceWidget, targetWidget);

            // A null map converts nothing and adds no warnings.
            if (itemMap == null)
            {
                return convertList;
            }

            itemMap.ForEach(mapItem =>
            {
                // An item with no checker counts as one successful result that is not ignored.
                var validationResult = mapItem.WarningChecker?.Invoke(sourceWidget) ?? new List<ResultWithAction> { new(Result.Success(), false) };

                // One successful result is enough to convert the item, even when other results for
                // it fail; those failures are still reported below. An item with no target key
                // still reports its failed validations; it is only kept out of the conversion list.
                if (validationResult.Any(r => r.Result.Successful) && !string.IsNullOrEmpty(mapItem.TargetKey))
                {
                    if (TargetPropertyExists(converter.GetTargetType(), mapItem))
                    {
                        convertList.Add(mapItem);
                    }
                    else
                    {
                        // The item passed validation, but the target type has no property with
                        // this key.
                        warningList.Add(new NoTargetKey(mapItem.TargetKey));
                    }
                }

                // Failed results are reported whether or not the item was kept, and each keeps its
                // Ignore flag.
                warningList.AddRange(
                    validationResult
                    .Where(r => !r.Result.Successful)
                    .Select(r => new PropertyValidationFailed(mapItem.TargetKey, r.Result.ErrorMessage.ToString(), r.Ignore)));
            });

            // Items that are disabled or have no GetValue are dropped without a warning. Enabled
            // runs lazily, when CopyProperties enumerates the list.
            return convertList.Where(mapItem => mapItem.Enabled(sourceWidget) && mapItem.GetValue is not null);
        }
    }
}
