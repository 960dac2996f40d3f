/*
 * A microflow action that imports data through a template. It stores the template identifier and
 * the names of the file and output variables. Caption, variable and checking work is passed to an
 * IExtensionMicroflowActionBridge, with the action handing itself over as argument each time. The
 * bridge is resolved from the service locator on first use only, and CollectUsages reports the
 * template link.
 */
using System;
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.ExcelDataImporter.Model
{
    [ModelClass("ExcelDataImporter", "ImportExcelDataAction", SdkName = "ExcelDataImporter$ImportExcelDataAction")]
    public sealed class ImportExcelDataAction : MicroflowAction, IMaybeVariableSource, IHasUsages
    {
        /// <summary>
        /// Lazy defers resolution until the first use. The default Lazy mode resolves once even if
        /// threads race, and each action holds its own Lazy.
        /// </summary>
        private readonly Lazy<IExtensionMicroflowActionBridge> bridge = new Lazy<IExtensionMicroflowActionBridge>(DIContainer.ServiceLocator.ObsoleteResolve<IExtensionMicroflowActionBridge>);
        public const string DEFAULT_FILE_VARIABLE_NAME = "";
        public const string DEFAULT_OUTPUT_VARIABLE_NAME = "";
        private readonly UndoAware<TemplateIdentifier> _templateId;
        private readonly UndoAware<string> _fileVariableName;
        private readonly UndoAware<string> _outputVariableName;
        public ImportExcelDataAction(ActionActivity container)
            : base(container)
        {
            // Starts null; the property is marked optional, and its setter accepts null.
            this._templateId = new UndoAware<TemplateIdentifier>(this, null);
            _fileVariableName = new UndoAware<string>(this, DEFAULT_FILE_VARIABLE_NAME);
            _outputVariableName = new UndoAware<string>(this, DEFAULT_OUTPUT_VARIABLE_NAME);
        }
        public override string GetCaption()
        {
            // This is part of an extension, so we just assume the caption is not translatable;
            // the extension defines what the appropriate captions are.
            return Localizations.NotI18n(bridge.Value.GetCaption(this));
        }
        public IEnumerable<Pointer<string>> Variables
        {
            // Asked of the bridge on each read, with nothing cached in this class.
            get { return bridge.Value.GetVariables(this); }
        }
        /// <summary>
        /// The defined variable also comes from the bridge and is computed on each read.
        /// </summary>
        public VariableDefinition Variable => bridge.Value.GetDefinedVariable(this);
        public override void Check(IProblems problems)
        {
            base.Check(problems);
            // Base checks run first; the bridge then adds its own problems to the same collection.
            bridge.Value.Check(this, problems);
        }

        [ModelProperty("Template", RetentionType.Internal, SdkName = "template", Optional = true)]
        public TemplateIdentifier TemplateId
        {
            get { return this._templateId.Value; }
            set { this._templateId.Value = value; }
        }

        [ModelProperty("FileVariableName", RetentionType.Internal, SdkName = "fileVariableName")]
        public string FileVariableName
        {
            get { return _fileVariableName.Value; }
            set { _fileVariableName.Value = value; }
        }

        [ModelProperty("OutputVariableName", RetentionType.Internal, SdkName = "outputVariableName")]
        public string OutputVariableName
        {
            get { return _outputVariableName.Value; }
            set { _outputVariableName.Value = value; }
        }

        public void CollectUsages(AddUsageCallback addUsage)
        {
            // TemplateId is passed even while it is null.
            addUsage.Invoke(this, this.TemplateId, "Template");
        }
    }
}
