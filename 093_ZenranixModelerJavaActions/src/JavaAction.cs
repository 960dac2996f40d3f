/*
 * Models a Java action: it extends the shared code-action base with Java-specific parameter
 * creation, validation, file location and a runtime return-type string. Parameter names come from
 * a lazily resolved usages provider, and file paths and the extension come from a lazily resolved
 * file-info service; both are shared by all instances. Check runs the base checks, then Java-only
 * rules, and adds public-type checks only when the module's export level is Protected. The export
 * level is held in an undo-aware field that starts as Hidden.
 */
using System;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.JavaActions.CodeGeneration;
using Zenranix.Modeler.ProtectedModules;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.JavaActions
{
    [ModelClass("JavaActions", "JavaAction", SdkName = "JavaActions$JavaAction")]
    public sealed class JavaAction : CodeAction, IJavaAction
    {
        /// <summary>
        /// Resolved on first use rather than at type load, so the service locator must supply the
        /// provider before the first parameter is created.
        /// </summary>
        private static readonly Lazy<IUsagesProvider> usagesProvider = new Lazy<IUsagesProvider>(ServiceLocator.ObsoleteResolve<IUsagesProvider>);
        private static readonly Lazy<IJavaActionFileInfo> javaActionFileInfo = new Lazy<IJavaActionFileInfo>(ServiceLocator.ObsoleteResolve<IJavaActionFileInfo>);

        public override bool AllParametersCanBeOptional()
        {
            return false;
        }

        public override ICodeActionParameter CreateParameter()
        {
            // The name starts from "Parameter" and must differ from the existing parameter names;
            // the factory ties each candidate name to this action's identifier. New parameters
            // default to a string type.
            var parameterName = usagesProvider.Value.GetUniqueName(
                GetProject(), "Parameter", Parameters.Select(p => p.Name), name => new JavaActionParameterIdentifier(this.Identifier, name));
            return new JavaActionParameter(this, parameterName, new BasicParameterType(type: new StringType()));
        }

        /// <summary>
        /// Uses the same storage key "ReturnType" as ReturnTypeRuntime, but with Model retention.
        /// </summary>
        [ModelProperty("ReturnType", RetentionType.Model)]
        internal DataType OldReturnType { get; set; }

        /// <summary>
        /// Rebuilt on every access from the current module and name, so renaming either one changes
        /// it.
        /// </summary>
        public JavaActionIdentifier Identifier => new JavaActionIdentifier(GetModule().Identifier, this.Name);

        public override void Check(IProblems problems)
        {
            base.Check(problems);
            // Reports one error for the whole action, not one per non-Java parameter.
            if (!Parameters.All(p => p is JavaActionParameter))
            {
                problems.AddError(ProblemDescriptions.CE6016__JAVA_ACTION_CAN_ONLY_HAVE_JAVA_ACTION_PARAMETERS).At(this);
            }

            var commentProblem = Documentation.CheckJavaComment();
            if (commentProblem.HasValue)
            {
                problems.AddError(commentProblem.Value).At(this);
            }

            if (GetModule().ModuleSettings.ExportLevel == ModuleExportLevel.Protected)
            {
                CheckProtectedModuleRequirements(problems);
            }
        }

        private void CheckProtectedModuleRequirements(IProblems problems)
        {
            // Only API actions are visible outside the protected module, so only they need every
            // parameter type and the return type to target public elements.
            if (this.ExportLevel == ExportLevel.API)
            {
                foreach (var dataType in Parameters.Select(p => p.Type.GetMxType().ToDataType()))
                {
                    ProtectedModuleCheckUtil.CheckTypeTargetIsPublic(problems, this, dataType);
                }

                var retDataType = this.ReturnType.ToDataType();
                ProtectedModuleCheckUtil.CheckTypeTargetIsPublic(problems, this, retDataType);
            }
        }

        protected override string GetRelativeFilePath(IModule module, string name)
        {
            return javaActionFileInfo.Value.GetActionFile(module, name);
        }

        public override string GetFileExtension()
        {
            return javaActionFileInfo.Value.FileExtension;
        }

        [ModelProperty("ReturnType", RetentionType.ReadOnlyModel, SdkName = "returnTypeRuntime")]
        private string ReturnTypeRuntime => GetReturnTypeRuntime();

        private string GetReturnTypeRuntime()
        {
            return GetRuntimeType(this.ReturnType);
        }

        internal static string GetRuntimeType(MxType type)
        {
            // Generic types have no concrete storage name: a list of a type parameter becomes
            // "[Unknown]", and any other generic type becomes "Unknown".
            if (type.GetTypeParameter() != null)
            {
                return type is ListType ? "[Unknown]" : "Unknown";
            }
            return type.ToDataType().ToStorage();
        }

        private readonly UndoAware<ExportLevel> _exportLevel;

        public JavaAction(IFolder container, string name) : base(container, name)
        {
            // New actions start Hidden until the export level is set.
            _exportLevel = new UndoAware<ExportLevel>(this, ExportLevel.Hidden);
        }

        /// <summary>
        /// Whether the action can be used from outside its protected module (API) or not (Hidden).
        /// </summary>
        [ModelProperty("ExportLevel", RetentionType.Default, SdkName = "exportLevel", IsPublic = true)]
        public ExportLevel ExportLevel
        {
            get => _exportLevel.Value;
            set => _exportLevel.Value = value;
        }

        /// <summary>
        /// Delegates with an empty name so that the export level is still initialised.
        /// </summary>
        [UsedImplicitly]
        private JavaAction(IFolder container) : this(container, "") {}

        public override string GetHelpPageName()
        {
            return "java-actions";
        }
    }
}
