/*
 * Turns a form spec into property-grid rows. The spec lays out its controls into a fresh RootGroup
 * against a do-nothing form, and the resulting element tree is walked recursively. Each element
 * that is an IPropertyGridProperty becomes one property. Tab page and group box captions serve as
 * category names. Committing defers to the spec's OnOKPressed.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.UIFramework.PropertyGrid
{
    public class PropertiesObjectFromFormSpec : PropertiesObject
    {
        private readonly IFormSpec formSpec;
        private readonly IUndoManagerProvider undoManagerProvider;

        public PropertiesObjectFromFormSpec(IFormSpec formSpec, IUndoManagerProvider undoManagerProvider)
        {
            this.formSpec = formSpec;
            this.undoManagerProvider = undoManagerProvider;
        }

        public IUndoManagerProvider UndoManagerProvider => undoManagerProvider;

        public IFormSpec FormSpec => formSpec;

        /// <summary>
        /// Inert form handed to CollectControls so the spec can build controls without a real
        /// dialog. Validation calls report success and every flag is false.
        /// </summary>
        private class FormStub : IUIFrameworkForm
        {
            #region IUIFrameworkForm implementation

            public bool HasDynamicWidth { get; }
            public bool HasDynamicHeight { get; }
            public bool CanBeOwner { get; }
            public bool SendAnalyticsEventOnOpen { get; }

            public void RebuildContents()
            {
            }

            public void FocusElement(object obj)
            {
            }

            public bool CommitEditAndValidate()
            {
                return true;
            }

            public void Commit()
            {
            }

            public void Cancel()
            {
            }

            public bool ValidateProperties()
            {
                return true;
            }

            public void HandleFocus()
            {
            }
            #endregion
        }

        public override void CollectProperties(PropertyCollection properties)
        {
            RootGroup grp = new RootGroup();
            // A null spec skips control collection.
            if (formSpec != null)
            {
                this.formSpec.CollectControls(grp, new FormStub());
            }
            // The top level starts with an empty category name.
            FillPropertyDescriptors(properties, grp, "");
        }

        private static void FillPropertyDescriptors(PropertyCollection properties, IGroup grp, string categoryName)
        {
            // A tab page sets the category for everything beneath it; other groups pass the
            // inherited name through. E.g. fields inside a tab captioned General land in category
            // General.
            var tab = grp as TabPageSpec;
            if (tab != null)
            {
                categoryName = tab.Caption;
            }

            foreach (FormElement element in grp.Elements)
            {
                FillPropertyDescriptors(properties, element, categoryName);
            }
        }

        private static void FillPropertyDescriptors(PropertyCollection properties, FormElement formElement, string categoryName)
        {
            // Elements targeted at the form itself are skipped together with all their child
            // groups.
            if (formElement.Target == Target.Form)
            {
                return;
            }

            var prop = formElement as IPropertyGridProperty;
            if (prop != null)
            {
                IFormsPropertyInfo propDescriptor = prop.ToPropertyInfo(categoryName);
                properties.AddProperty(propDescriptor);
                // If several elements are marked as default, the last one visited wins.
                if (prop.DefaultProperty)
                {
                    properties.DefaultProperty = propDescriptor.PropertyName;
                }
            }
                
            // A group box caption changes the category only for its child groups, not for this
            // element's own property added above.
            GroupBoxSpec groupBox = formElement as GroupBoxSpec;
            if (groupBox != null)
            {
                categoryName = groupBox.Caption;
            }
            foreach (IGroup child in formElement.Groups)
            {
                FillPropertyDescriptors(properties, child, categoryName);
            }
        }

        public override bool BeforeCommit()
        {
            // The spec's answer decides whether the commit proceeds. formSpec must be non-null
            // here, although CollectProperties accepts null.
            return formSpec.OnOKPressed();
        }

        public override void AfterCommit()
        {
        }
    }
}
