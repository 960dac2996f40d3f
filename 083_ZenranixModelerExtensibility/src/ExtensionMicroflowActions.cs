using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DatabaseConnector;
using Zenranix.Modeler.ExcelDataImporter.Model;
using Zenranix.Modeler.Extensibility.Model;
using Zenranix.Modeler.Extensibility.Registries;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.StudioPro.ExtensionsAPI.Drawing;
using Zenranix.StudioPro.ExtensionsAPI.UI;
using Zenranix.StudioPro.ExtensionsAPI.UI.Microflows;
using Zenranix.StudioPro.ExtensionsAPI.UI.Services;
using ApiDataType = Zenranix.StudioPro.ExtensionsAPI.Model.DataTypes.DataType;
using ApiMicroflowAction = Zenranix.StudioPro.ExtensionsAPI.Model.Microflows.IMicroflowAction;
using IMicroflowActionExtension = Zenranix.StudioPro.ExtensionsAPI.Model.Microflows.IMicroflowActionExtension;

namespace Zenranix.Modeler.Extensibility
{
    /// <summary>
    /// The microflow actions of the loaded extensions' MicroflowActionViewExtensions, in the microflow toolbox and the
    /// action picker: one action type per extension, of the IDE's action class whose API interface the extension
    /// takes. Read again whenever extensions are loaded or unloaded.
    /// </summary>
    [Service]
    public class ExtensionMicroflowActionProvider : MicroflowActionProvider
    {
        private readonly IEnumerable<CSharpExtensionRegistry> registries;

        public ExtensionMicroflowActionProvider(IEnumerable<IExtensionRegistry> extensionRegistries)
        {
            registries = extensionRegistries.OfType<CSharpExtensionRegistry>().ToList();
            foreach (var registry in registries)
            {
                registry.LoadedExtensionsChanged += () =>
                {
                    Reset();
                    RaiseActionTypesChanged();
                };
            }
        }

        private IEnumerable<IMicroflowActionViewExtension> Extensions =>
            registries.SelectMany(registry => registry.LoadedExtensionsOf<IMicroflowActionViewExtension>())
                .Where(extension => ActionClassOf(extension.MicroflowActionType) != null);

        protected override IList<IMicroflowActionType> CreateTypes() =>
            Extensions.Select(extension => (IMicroflowActionType)new ExtensionMicroflowActionType(extension)).ToList();

        protected override IList<IMicroflowActionCategory> CreateCategories() =>
            Extensions.Select(extension => (IMicroflowActionCategory)new Microflows.Actions.MicroflowActionCategory(extension.Category.Name, extension.Category.Weight)).ToList();

        /// <summary>
        /// The IDE's microflow action class of an API action interface (IExecuteDatabaseQueryAction: ExecuteDatabaseQueryAction).
        /// </summary>
        internal static Type ActionClassOf(Type apiInterface) =>
            Database.TypeCache.GetAllTypes().Select(type => type.Type)
                .FirstOrDefault(type => !type.IsAbstract && typeof(MicroflowAction).IsAssignableFrom(type) && ExtensionModel.ApiInterfaceOf(type) == apiInterface);

        private class ExtensionMicroflowActionType : IMicroflowActionType
        {
            public ExtensionMicroflowActionType(IMicroflowActionViewExtension extension)
            {
                Name = extension.Caption;
                Category = extension.Category.Name;
                ActionType = ActionClassOf(extension.MicroflowActionType);
                var image = UIExtensionHost.ImageBytes(extension.ToolboxImage);
                if (image != null)
                {
                    CustomIcon = System.Drawing.Image.FromStream(new MemoryStream(image));
                    CustomEtoIcon = new Eto.Drawing.Bitmap(new MemoryStream(image));
                }
            }

            public string Name { get; }

            public string Category { get; }

            public AllowedIn AllowedIn => AllowedFlowsAttribute.GetAllowedFlows(ActionType);

            public Type ActionType { get; }

            public System.Drawing.Image CustomIcon { get; }

            public Eto.Drawing.Image CustomEtoIcon { get; }

            public MicroflowAction Create(ActionActivity container) => (MicroflowAction)Activator.CreateInstance(ActionType, container);
        }
    }

    /// <summary>
    /// Edits an action of an extension's microflow activity (ActionActivity.EditAction through the document object view
    /// manager): the loaded MicroflowActionViewExtension of its API interface gets the action as that interface, and the
    /// properties dialog it gives is shown through the IDE's dialog host.
    /// </summary>
    public abstract class ExtensionMicroflowActionViewProvider<TAction> : DocumentObjectViewProvider<TAction> where TAction : MicroflowAction
    {
        private readonly IEnumerable<IExtensionRegistry> extensionRegistries;
        private readonly IDialogService dialogService;

        protected ExtensionMicroflowActionViewProvider(IEnumerable<IExtensionRegistry> extensionRegistries, IDialogService dialogService)
        {
            this.extensionRegistries = extensionRegistries;
            this.dialogService = dialogService;
        }

        protected override void EditDocumentObject(TAction action)
        {
            var apiInterface = ExtensionModel.ApiInterfaceOf(typeof(TAction));
            var extension = extensionRegistries.OfType<CSharpExtensionRegistry>()
                .SelectMany(registry => registry.LoadedExtensionsOf<IMicroflowActionViewExtension>())
                .FirstOrDefault(loaded => loaded.MicroflowActionType == apiInterface);
            if (extension == null)
            {
                return;
            }

            // As the extension's CurrentApp has it, so the action is the same structure as the ones it reaches itself.
            var model = ((UIExtensionBase)extension).currentApp as ExtensionModel ?? new ExtensionModel(action.GetProject());
            var dialog = extension.GetPropertiesViewModel((ApiMicroflowAction)model.Wrap(action, apiInterface));
            if (dialog != null)
            {
                dialogService.ShowDialog(dialog);
            }
        }
    }

    [Service]
    public class ExecuteDatabaseQueryActionViewProvider : ExtensionMicroflowActionViewProvider<ExecuteDatabaseQueryAction>
    {
        public ExecuteDatabaseQueryActionViewProvider(IEnumerable<IExtensionRegistry> extensionRegistries, IDialogService dialogService)
            : base(extensionRegistries, dialogService)
        {
        }
    }

    [Service]
    public class ImportExcelDataActionViewProvider : ExtensionMicroflowActionViewProvider<ImportExcelDataAction>
    {
        public ImportExcelDataActionViewProvider(IEnumerable<IExtensionRegistry> extensionRegistries, IDialogService dialogService)
            : base(extensionRegistries, dialogService)
        {
        }
    }

    /// <summary>
    /// The caption, the variable and the used variables of an extension's microflow action (ExecuteDatabaseQueryAction,
    /// ImportExcelDataAction), from the loaded MicroflowActionExtension of its API interface; none when no extension of
    /// it is loaded. The API's microflow action extensions have no postprocessing or checks of their own.
    /// </summary>
    [Service]
    public class ExtensionMicroflowActionBridge : IExtensionMicroflowActionBridge
    {
        private readonly IEnumerable<IExtensionRegistry> extensionRegistries;

        // One model of each app, which keeps the structures it wraps.
        private readonly ConditionalWeakTable<IProject, ExtensionModel> models = new ConditionalWeakTable<IProject, ExtensionModel>();

        public ExtensionMicroflowActionBridge(IEnumerable<IExtensionRegistry> extensionRegistries)
        {
            this.extensionRegistries = extensionRegistries;
        }

        public string GetCaption(MicroflowAction action) => With(action, (extension, wrapped) => extension.GetCaptionInternal(wrapped));

        public VariableDefinition GetDefinedVariable(MicroflowAction action) => With(action, (extension, wrapped) =>
        {
            var variable = extension.GetDefinedVariableInternal(wrapped);
            return variable == null ? null : VariableDefinition.New(PointerUtil.New(variable.GetVariableName, variable.SetVariableName), DataTypeOf(variable.DataType));
        });

        public IEnumerable<Pointer<string>> GetVariables(MicroflowAction action) =>
            With<IEnumerable<Pointer<string>>>(action, (extension, wrapped) => extension.GetUsedVariablesInternal(wrapped)
                .Select(usage => PointerUtil.New(() => usage.VariableName, usage.UpdateVariableName)).ToList())
            ?? Enumerable.Empty<Pointer<string>>();

        public void Postprocess(MicroflowAction action)
        {
        }

        public void Check(MicroflowAction action, IProblems problems)
        {
        }

        private T With<T>(MicroflowAction action, Func<IMicroflowActionExtension, ApiMicroflowAction, T> read) where T : class
        {
            var apiInterface = ExtensionModel.ApiInterfaceOf(action.GetType());
            var extension = extensionRegistries.OfType<CSharpExtensionRegistry>()
                .SelectMany(registry => registry.LoadedExtensionsOf<IMicroflowActionExtension>())
                .FirstOrDefault(loaded => loaded.MicroflowActionType == apiInterface);
            if (extension == null)
            {
                return null;
            }

            var model = models.GetValue(action.GetProject(), project => new ExtensionModel(project));
            return read(extension, (ApiMicroflowAction)model.Wrap(action, apiInterface));
        }

        // The IDE's data type of an API one, by its storage text: "Integer", "Mod.Entity" (an object), "[Mod.Entity]" (a list).
        private static DataType DataTypeOf(ApiDataType dataType) => DataType.FromStorage(dataType switch
        {
            Zenranix.StudioPro.ExtensionsAPI.Model.DataTypes.ObjectType objectType => objectType.EntityName.FullName,
            Zenranix.StudioPro.ExtensionsAPI.Model.DataTypes.ListType listType => "[" + listType.EntityName.FullName + "]",
            _ => dataType.ToString()
        });
    }
}
