/*
 * Builds the property-panel controls for a StaticOrDynamic. A radio choice between literal and
 * attribute comes first, followed by either an attribute selector or the value controls supplied
 * by the subclass. The radio choice is buffered in a field and reaches the model only in
 * BeforeCommit. The selector and value controls write to the model directly. The string variant
 * supplies a single unlabeled text box.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.Forms.Common
{
    abstract class StaticOrDynamicForm<TValue>
    {
        protected readonly StaticOrDynamic<TValue> staticOrDynamic;
        /// <summary>
        /// This buffered copy of the model's flag is the one the radio buttons read and write.
        /// </summary>
        bool isDynamic;

        protected StaticOrDynamicForm(StaticOrDynamic<TValue> staticOrDynamic)
        {
            this.staticOrDynamic = staticOrDynamic;
            isDynamic = staticOrDynamic.IsDynamic;
        }

        public void CollectControls(IOldAttributePathContextProvider view, IGroup group, string propertyName)
        {
            group.AddRadioButtons(
                    propertyName,
                    new[] { false, true },
                    v => v ? "Use attribute" : "Use literal value")
                .Get(() => isDynamic)
                .Set(v => isDynamic = v)
                .DefaultValue(false);

            // The branch reads the buffered choice as it stands when the controls are collected,
            // not the model's flag.
            if (isDynamic)
            {
                group.AddSelector<AttributePath>(propertyName + " attribute",
                        v => CommonSelectors.SelectAttribute(view, v))
                    .Get(() => staticOrDynamic.AttributePath)
                    .Set(v => staticOrDynamic.AttributePath = v)
                    .ShowLabel(false)
                    .IndentControlMargin();
            }
            else
            {
                CollectValueControls(group, propertyName);
            }
        }

        protected abstract void CollectValueControls(IGroup grp, string propertyName);

        public void BeforeCommit()
        {
            // Assigning IsDynamic triggers its clearing, so on commit the side the user did not
            // choose is dropped from the model.
            staticOrDynamic.IsDynamic = isDynamic;
        }
    }

    class StaticOrDynamicStringForm : StaticOrDynamicForm<string>
    {
        public StaticOrDynamicStringForm(StaticOrDynamic<string> staticOrDynamic)
            : base(staticOrDynamic)
        {
        }

        protected override void CollectValueControls(IGroup grp, string propertyName)
        {
            // This writes straight to Value. It is labeled "propertyName value" but the label is
            // hidden.
            grp.AddTextBox(propertyName + " value")
                .Get(() => staticOrDynamic.Value)
                .Set(v => staticOrDynamic.Value = v)
                .ShowLabel(false)
                .IndentControlMargin();
        }
    }
}
