/*
 * Defines the form for editing one parameter of a REST operation. The General tab edits the
 * parameter type, name, data type and linked microflow parameter. Name, parameter type and
 * microflow parameter changes are written to the parameter at once, and data type changes are
 * written when the data type part reports a known type. The import mapping, object-handling and
 * commit settings of a published operation belong to the operation itself. They are copied into
 * fields when the form is built and written back only from OnOKPressed. Validators return null
 * when there is no problem, and a blocking error otherwise.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.DataTypes;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.View.Rest
{
    public class RestOperationParameterEditor : DefaultFormSpec
    {
        /// <summary>
        /// The parameter being edited. Most controls read and write it directly instead of keeping
        /// a copy.
        /// </summary>
        private readonly RestOperationParameter parameter;
        private readonly DataTypeFormPart dataTypeFormPart;

        /// <summary>
        /// These three fields buffer operation-level settings, so the operation only changes when
        /// OK is pressed. For an operation that is not a PublishedRestServiceOperation they keep
        /// their default values.
        /// </summary>
        private ImportMappingIdentifier importMappingId;
        private ObjectHandlingBackupEnum objectHandlingBackup;
        private CommitEnum commit;

        /// <summary>
        /// Starts empty; the caller has to fill it before CollectControls runs, otherwise the
        /// parameter type radio buttons have no choices.
        /// </summary>
        public IList<RestOperationParameterType> AllowedParameterTypes { get; } = new List<RestOperationParameterType>();

        public RestOperationParameterEditor(RestOperationParameter parameter, IList<DataTypeKind> allowedKinds, string helpPageName)
        {
            this.parameter = parameter;
            dataTypeFormPart = new DataTypeFormPart(parameter, parameter.DataType, allowedKinds);
            // Data type edits reach the parameter through this event rather than through a Get/Set
            // binding.
            dataTypeFormPart.DataTypeChanged += DataTypeChanged;
            HelpPageName = helpPageName;

            // Only a published REST operation carries the mapping, object-handling and commit
            // settings, so other operations leave the buffered fields at their defaults.
            var op = parameter.Operation as PublishedRestServiceOperation;
            if (op != null)
            {
                importMappingId = op.ImportMappingId;
                objectHandlingBackup = op.ObjectHandlingBackup;
                commit = op.Commit;
            }
        }

        public override string HelpPageName { get; }

        public override string Title
        {
            get { return "Parameter '" + parameter.Name + "' in '" + parameter.Operation.LocationDescription + "'"; }
        }

        private IEnumerable<string> MicroflowParameterNames
        {
            get
            {
                // The empty first entry lets the user choose no microflow parameter;
                // GetParameterId turns it back into null.
                List<string> names = new List<string> {string.Empty};
                if (parameter.Operation.Microflow != null)
                {
                    // The HTTP request and response parameters are left out, so they can never be
                    // bound to a REST parameter.
                    var microflowParameterNames = parameter.Operation.Microflow
                        .GetParameters()
                        .Where(p => p.Type != SystemModuleDataTypes.HttpRequestType &&
                            p.Type != SystemModuleDataTypes.HttpResponseType)
                        .Select(p => p.Identifier.Name);

                    names.AddRange(microflowParameterNames);
                }
                return names;
            }
        }

        private MicroflowParameterIdentifier GetParameterId(string name)
        {
            // Null is returned for an empty name, for a missing microflow and for a name with no
            // match, and each of these clears the link.
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            return (MicroflowParameterIdentifier) parameter.Operation.Microflow?.GetParameters()
                .FirstOrDefault(p => p.Identifier.Name == name)?.Identifier;
        }

        private SelectorResult<ImportMapping> SelectImportMapping(ImportMapping importMapping)
        {
            // The suggested name for a new mapping is "Import_" followed by the data type's text,
            // with characters that are not allowed in names replaced.
            string defaultName = NameUtil.ReplaceInvalidChars(string.Format("Import_{0}", parameter.DataType), false);
            return CommonSelectors.SelectDocument(parameter, importMapping, true, defaultName, null);
        }

        private Validation ValidateName()
        {
            var problem = parameter.CheckName();
            if (!problem.HasValue)
            {
                return null;
            }
            return Validation.BlockingError(problem.Value.Message);
        }
        private Validation ValidateDataType()
        {
            var problem = parameter.CheckDataType();
            if (!problem.HasValue)
            {
                return null;
            }
            return Validation.BlockingError(problem.Value.Message);
        }

        private Validation ValidateParameterType()
        {
            // Passes the earlier siblings so that the check can see what the parameters before
            // this one already use.
            var problem = parameter.CheckParameterType(parameter.PreviousSiblings.ToList());
            if (!problem.HasValue)
            {
                return null;
            }
            return Validation.BlockingError(problem.Value.Message);
        }
            
        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            TabControlSpec tabControl = grp.AddTabControl();

            var tab0 = tabControl.AddTabPage("General");
            // Body is passed as the extra option set only when an earlier sibling already is a
            // body parameter.
            var hasPrev = parameter.PreviousSiblings.Any(p => p.ParameterType == RestOperationParameterType.Body);
            tab0.AddRadioButtons("&Parameter type", AllowedParameterTypes, t => t.GetCaption(), false,
                    hasPrev ? new[] {RestOperationParameterType.Body} : Enumerable.Empty<RestOperationParameterType>()
                ).Get(() => parameter.ParameterType)
                .Set(v => parameter.ParameterType = v)
                .Validate(ValidateParameterType);
            tab0.AddTextBox("&Name").Get(() => parameter.Name).Set(v => parameter.Name = v).Validate(ValidateName);
            dataTypeFormPart.CollectControls(tab0);
            tab0.AddComboBox("&Microflow parameter", MicroflowParameterNames, p => p)
                .Get(() => parameter.MicroflowParameterId?.Name)
                .Set(v =>
                {
                    parameter.SetMicroflowParameterId(GetParameterId(v));
                    // Linking a microflow parameter can change the parameter's data type, so the
                    // data type part is refreshed to show it.
                    dataTypeFormPart.SetDataType(parameter.DataType);
                });

            // Decided once, while the form is built, so the Mapping group only appears for a
            // parameter that already is a body parameter at that moment.
            if (parameter.ParameterType == RestOperationParameterType.Body)
            {
                var tab1 = grp.AddGroupBox("Mapping");
                tab1.AddIdentifierSelector<ImportMappingIdentifier, ImportMapping>(parameter, "&Import mapping", SelectImportMapping)
                    .Get(() => importMappingId)
                    .Set(v =>
                    {
                        // Picking the same mapping again keeps whatever object-handling choice the
                        // user has already made.
                        if (importMappingId != v)
                        {
                            importMappingId = v;
                            // The default comes from the mapping just picked, not the committed one.
                            objectHandlingBackup = v.Resolve<ImportMapping>(parameter)?.RootObjectHandlingBackup ??
                                                   default(ObjectHandlingBackupEnum);
                        }
                    });

                // These options depend on the operation's current import mapping, not on
                // importMappingId as chosen in this form. A missing mapping hides them.
                if (parameter.Operation.ImportMapping?.RootObjectHandlingBackupAllowOverride ?? false)
                {
                    tab1.AddRadioButtons("If &no object was found",
                            parameter.Operation.ImportMapping?.AllowedRootObjectHandlingBackupEnums, t => t.GetCaption(),
                            renderVertically: false)
                        .Get(() => objectHandlingBackup)
                        .Set(v => objectHandlingBackup = v);
                }

                // Commit is offered only when the operation's import mapping is persistable.
                if (parameter.Operation.ImportMapping?.Persistable ?? false)
                {
                    tab1.AddRadioButtonsEnum<CommitEnum>("&Commit", renderVertically: false)
                        .Get(() => commit)
                        .Set(v => commit = v);
                }
            }
                
            var tab2 = tabControl.AddTabPage("Public documentation");
            tab2.AddMultilineTextBox("&Description", minLines: 1)
                .Get(() => parameter.Description)
                .Set(v => parameter.Description = v).Resizable();
            tab2.AddGfmSyntaxNote().IndentControlMargin();
        }
        
        private void DataTypeChanged()
        {
            var dataType = dataTypeFormPart.GetDataType();
            // A type that is not known is ignored, so the parameter keeps its previous data type.
            if (dataType.IsKnown)
            {
                parameter.DataType = dataType;
            }
        }

        public override bool OnOKPressed()
        {
            // The data type is checked only here. If it fails, an error is shown and the form
            // stays open.
            var problem = ValidateDataType();
            if (problem != null)
            {
                Dialogs.Error(problem.Message);
                return false;
            }
            var op = parameter.Operation as PublishedRestServiceOperation;
            if (op != null)
            {
                // For a body parameter, the buffered mapping settings are copied onto the
                // operation in one step.
                if (parameter.ParameterType == RestOperationParameterType.Body)
                {
                    op.ImportMappingId = importMappingId;
                    op.ObjectHandlingBackup = objectHandlingBackup;
                    op.Commit = commit;
                }
                else if (!op.BodyParameters.Any()) // Clear settings when not Body
                {
                    // Reached only when this parameter is not Body and the operation reports no
                    // body parameters, so settings that another body parameter still uses are
                    // kept.
                    op.ImportMappingId = null;
                    op.ObjectHandlingBackup = default(ObjectHandlingBackupEnum);
                    op.Commit = CommitEnum.No;
                }
            }
            // Returning true lets the form close after the changes have been applied.
            return true;
        }
    }
}
