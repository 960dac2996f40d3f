/*
 * Turns a property collection into a read-only list of property view models for the properties
 * tabs. Each property info is paired with the collection's PropertiesObject in a PropertyContext,
 * and its Kind selects the view model type. Kinds that need images, editors or the GUI thread
 * receive the matching service taken in the constructor.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.UIFramework.Properties;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
    [Service]
    class PropertyViewModelFactory : IPropertyViewModelFactory
    {
        private readonly IMxImageCache mxImageCache;
        private readonly IProjectManager projectManager;
        private readonly IPropertyEditorFactory propertyEditorFactory;
        private readonly IGuiThreadExecutor guiThreadExecutor;
        public PropertyViewModelFactory(IMxImageCache mxImageCache, IProjectManager projectManager, IPropertyEditorFactory propertyEditorFactory, IGuiThreadExecutor guiThreadExecutor)
        {
            this.mxImageCache = mxImageCache;
            this.projectManager = projectManager;
            this.propertyEditorFactory = propertyEditorFactory;
            this.guiThreadExecutor = guiThreadExecutor;
        }


        public IReadOnlyCollection<PropertiesPropertyViewModel> CreateViewModels(IPropertyCollection propertyCollection)
        {
            // A null collection yields a new empty read-only list rather than an exception.
            if (propertyCollection == null)
            {
                return new List<PropertiesPropertyViewModel>().AsReadOnly();
            }

            // ToList creates every view model at once, so enumerating the result again does not
            // rebuild them.
            return propertyCollection
                .Select(propertyInfo => CreatePropertyViewModel(new PropertyContext(propertyInfo, propertyCollection.PropertiesObject)))
                .ToList().AsReadOnly();
        }

        private PropertiesPropertyViewModel CreatePropertyViewModel(IPropertyContext context)
        {
            switch (context.PropertyInfo.Kind)
            {
                case PropertyKind.Action:
                    return new PropertiesPropertyActionViewModel(context, propertyEditorFactory);

                case PropertyKind.Image:
                    return new PropertiesPropertyImageActionViewModel(context, projectManager, mxImageCache, propertyEditorFactory);

                // Text and List kinds share one view model type, the only one given the GUI thread
                // executor.
                case PropertyKind.Text:
                case PropertyKind.List:
                    return new PropertiesPropertyTextViewModel(context, guiThreadExecutor);

                case PropertyKind.Boolean:
                    return new PropertiesPropertyViewModel<bool>(context);

                case PropertyKind.RadioButtonGroup:
                    return new PropertiesPropertyRadioButtonViewModel(context);

                case PropertyKind.Choice:
                    return new PropertiesPropertyChoiceViewModel(context);

                case PropertyKind.Numeric:
                    return new PropertiesPropertyNumericStepperViewModel(context);

                // Any other kind gets a view model typed as object.
                default:
                    return new PropertiesPropertyViewModel<object>(context);
            }
        }
    }
}
