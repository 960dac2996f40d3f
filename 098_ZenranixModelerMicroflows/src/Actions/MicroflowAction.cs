/*
 * Serves as the base for microflow actions owned by an ActionActivity. It stores an undo-aware
 * error handling type that defaults to Rollback, and it derives scope variables and expression
 * contexts from the containing activity and microflow. The allowed error handling types depend on
 * the document: in a Nanoflow they are Abort and CustomWithoutRollBack; elsewhere they are
 * Rollback, Custom and CustomWithoutRollBack, plus Continue when a subclass allows it. Check
 * reports a type outside that set, and OnPostInsert replaces such a type with a per-document
 * default. Setting a non-custom type unsets the error-handler mark on the activity's outgoing
 * flows.
 */
namespace Zenranix.Modeler.Microflows.Actions
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using Zenranix.Modeler.Common;
    using Zenranix.Modeler.DomainModels;
    using Zenranix.Modeler.Internationalization;
    using Zenranix.Modeler.Microflows.Expressions;
    using Zenranix.Modeler.Projects.Postprocessing;
    using Zenranix.Modeler.Storage;
    using Zenranix.Modeler.Undo;
    using Zenranix.Modeler.Utility;

    [ModelClass("Microflows", "MicroflowAction", SdkName = "Microflows$MicroflowAction")]
    public abstract class MicroflowAction : DocumentObject<ActionActivity>, IMicroflowAction, ICanThrowError, IPostprocess, IPostInsert
    {
        /// <summary>
        /// Rebuilt on each Postprocess so the handler list is recomputed after model changes. It is
        /// also built on first access if Postprocess has not yet run.
        /// </summary>
        private Lazy<IEnumerable<DomainModels.EventHandler>> applicableEventHandlers;

        /// <summary>
        /// Returns the enum's default value unless a subclass overrides it.
        /// </summary>
        public virtual global::Zenranix.ModelSDK.Client.SupportedPlatform SupportedPlatform
        {
            get
            {
                return default;
            }
        }

        public const string LocalizationContext = "Microflow activity";

        private readonly UndoAware<ErrorHandlingType> _errorHandlingType;

        public IList<Variable> ScopeVariables => Container.ScopeVariables;

        public DataType GetVariableType(string name)
        {
            // Takes the first scope variable with a matching name; an unknown name gives
            // DataType.Unknown instead of null.
            return Container.ScopeVariables.Find(v => v.Name == name)?.DataType ?? DataType.Unknown;
        }

        public virtual bool HasClientSideEffect => false;

        public MicroflowBase GetMicroflow()
        {
            return Container?.GetMicroflow();
        }

        public virtual IMicroflowExpressionContext CreateExpressionContext(params DataType[] expectedTypes)
        {
            // Yields null when the action is not inside a microflow.
            return GetMicroflow()?.CreateExpressionContext(ScopeVariables, expectedTypes);
        }

        public virtual void Postprocess()
        {
            this.applicableEventHandlers = new Lazy<IEnumerable<DomainModels.EventHandler>>(this.ComputeApplicableEventHandlers);
        }

        public IEnumerable<DomainModels.EventHandler> ApplicableEventHandlers
        {
            get
            {
                if (this.applicableEventHandlers == null)
                {
                    this.applicableEventHandlers = new Lazy<IEnumerable<DomainModels.EventHandler>>(this.ComputeApplicableEventHandlers);
                }

                return this.applicableEventHandlers.Value;
            }
        }

        /// <summary>
        /// By default no event handlers apply; subclasses override this to supply them.
        /// </summary>
        protected virtual IEnumerable<Zenranix.Modeler.DomainModels.EventHandler> ComputeApplicableEventHandlers()
        {
            return Enumerable.Empty<DomainModels.EventHandler>();
        }

        public const ErrorHandlingType DEFAULT_ERROR_HANDLING_TYPE = ErrorHandlingType.Rollback;

        public virtual void Check(IProblems problems)
        {
            if (!this.GetAllowedErrorHandlingTypes().Contains(this.ErrorHandlingType))
            {
                problems.AddError(ProblemDescriptions.CE6035__ERROR_HANDLING_TYPE_NOT_SUPPORTED).At(this);
            }
        }

        public bool ThrowsCustomError => this.ErrorHandlingType == ErrorHandlingType.Custom || this.ErrorHandlingType == ErrorHandlingType.CustomWithoutRollBack;

        public ErrorHandlingType ErrorHandlingType
        {
            get
            {
                return ErrorHandlingTypeStorage;
            }

            set
            {
                // Runs inside one undo step labelled "error handling type", so the new value and
                // any error-handler flags unset by it are undone together.
                UndoManager.PropDo(this, "error handling type", () => SetErrorHandlingType(value));
            }
        }

        private void SetErrorHandlingType(ErrorHandlingType value)
        {
            _errorHandlingType.Value = value;
            // Once the action no longer uses custom handling (Rollback, Abort or Continue), the
            // outgoing sequence flows can no longer act as error handlers.
            if (!this.ThrowsCustomError)
            {
                foreach (SequenceFlow sequenceFlow in Container.GetOutgoingSequenceFlows(false, false))
                {
                    sequenceFlow.UnsetAsErrorHandler();
                }
            }
        }

        public bool? HasSideEffect
        {
            get
            {
                var runtimeSideEffect = HasRuntimeSideEffect;
                // A client-side effect forces true; otherwise the runtime answer is used, which
                // may be null.
                return HasClientSideEffect ? true : runtimeSideEffect;
            }
        }

        protected virtual bool? HasRuntimeSideEffect => true;

        protected virtual bool AllowContinueErrorHandling => false;

        public ErrorHandlingType DefaultErrorHandlingType => this.Container.GetDefaultErrorHandlingType();

        public IReadOnlyList<ErrorHandlingType> GetAllowedErrorHandlingTypes()
        {
            if (GetDocument() is Nanoflow)
            {
                return new List<ErrorHandlingType>
                {
                    ErrorHandlingType.Abort,
                    ErrorHandlingType.CustomWithoutRollBack

                    // note: error handling type Continue is not supported in nanoflows
                };
            }
            var allowedErrorHandlingTypes = new List<ErrorHandlingType>
            {
                ErrorHandlingType.Rollback,
                ErrorHandlingType.Custom,
                ErrorHandlingType.CustomWithoutRollBack
            };
            // Continue is offered only when a subclass sets AllowContinueErrorHandling, and never
            // in nanoflows.
            if (AllowContinueErrorHandling)
            {
                allowedErrorHandlingTypes.Add(ErrorHandlingType.Continue);
            }
            return allowedErrorHandlingTypes;
        }

        public virtual LocalizableString GetCaption()
        {
            return LocalizableDescription.Type(GetType());
        }

        public sealed override string ToString()
        {
            return GetCaption().ToString();
        }

        public virtual void OnPostInsert()
        {
            if (!this.GetAllowedErrorHandlingTypes().Contains(this.ErrorHandlingType))
            {
                // For example, an action inserted into a nanoflow with the default Rollback
                // becomes CustomWithoutRollBack. The change goes through the public setter, so it
                // is undoable and clears flow error-handler marks.
                this.ErrorHandlingType = this.GetDocument() is Nanoflow ? ErrorHandlingType.CustomWithoutRollBack : ErrorHandlingType.Rollback;
            }
        }

        public virtual void CopySettings(ICopier copier, MicroflowAction newAction)
        {
            // Copies the raw stored value, which skips the setter's undo step and flow updates on
            // the new action.
            newAction.ErrorHandlingTypeStorage = ErrorHandlingTypeStorage;
        }

        protected MicroflowAction(ActionActivity container) : base(container)
        {
            _errorHandlingType = new UndoAware<ErrorHandlingType>(this, DEFAULT_ERROR_HANDLING_TYPE);
        }

        [ModelProperty("ErrorHandlingType", RetentionType.Storage, SdkName = "errorHandlingType")]
        private ErrorHandlingType ErrorHandlingTypeStorage
        {
            get => _errorHandlingType.Value;
            set => _errorHandlingType.Value = value;
        }
    }
}
