/*
 * Defines the editor model of an "aggregate list" action, which reduces a named list variable to
 * one output variable by count, sum, average, minimum, maximum, any, all or a custom reducer. Each
 * editable setting is held in an UndoAware wrapper owned by the action, so property writes go
 * through the undo system. The output type is derived on demand from the chosen function, the
 * expression flag and the resolved attribute. Check validates that combination against the
 * variables in scope, and Postprocess prepares the expressions with a context that adds
 * currentObject, plus currentResult for reducers. UpdateFunction and UpdateUseExpression keep
 * dependent settings consistent when the mode changes, and a static extension class offers
 * attribute lists, name suggestions and mode queries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DataTypes;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows.Actions
{
    /// <summary>
    /// Registered under the model name "AggregateAction" with SDK name
    /// "Microflows$AggregateListAction", and allowed in microflows, rules and nanoflows alike.
    /// </summary>
    [ModelClass( "Microflows", "AggregateAction", SdkName = "Microflows$AggregateListAction" )]
    [AllowedFlows( AllowedFlowsAttribute.AllowedIn.Microflows | AllowedFlowsAttribute.AllowedIn.Rules | AllowedFlowsAttribute.AllowedIn.Nanoflows )]
    [UIName( "Aggregate list" )]
    public sealed class AggregateAction : MicroflowAction, IVariableSource, IUseVariable, IHasUsages
    {
        private static readonly DataTypeKind[] ALLOWED_VARIABLE_TYPES;

        public const string DEFAULT_INPUT_LIST_VARIABLE_NAME = "";
        public const bool DEFAULT_USE_EXPRESSION = false;
        public const AggregateFunctionEnum DEFAULT_AGGREGATE_FUNCTION = AggregateFunctionEnum.Count;
        public const string DEFAULT_OUTPUT_VARIABLE_NAME = "";

        /// <summary>
        /// Each backing field is an UndoAware created in the constructor with this action as owner;
        /// the public properties only forward to its Value.
        /// </summary>
        private readonly UndoAware<string> _inputListVariableName;
        private readonly UndoAware<AttributeIdentifier> _attributeId;
        private readonly UndoAware<MicroflowExpression> _expression;
        private readonly UndoAware<bool> _useExpression;
        private readonly UndoAware<AggregateFunctionEnum> _aggregateFunction;
        private readonly UndoAware<string> _outputVariableName;
        private readonly UndoAware<DataTypeStorage> _reduceReturnDataType;
        private readonly UndoAware<MicroflowExpression> _reduceInitialValueExpression;

        /// <summary>
        /// Resolved through the project on every access rather than cached, so it follows renames
        /// of the identifier target and yields null when the identifier is null or no longer
        /// resolves.
        /// </summary>
        private IAttr Attribute => GetProject().Resolve( AttributeId );

        protected override bool? HasRuntimeSideEffect => false;

        /// <summary>
        /// Typed view over ReduceReturnDataType: reading converts the stored form to a DataType,
        /// and writing builds a new storage value from the given type with the current storage
        /// passed along, then assigns it through the null-checked setter.
        /// </summary>
        public DataType ReduceDataType
        {
            get =>  ReduceReturnDataType.ToDataType();
            set => ReduceReturnDataType =  DataTypeStorageUtil.FromDataType( ReduceReturnDataType , value );
        }

        public override LocalizableString GetCaption()
        {
            // Three caption families: no list chosen yet gives a bare verb; an attribute-based
            // non-Count function names the attribute and list; everything else names only the
            // list.
            LocalizableString caption;

            // A null or empty list name means the action is still unconfigured, so the caption
            // cannot mention any list.
            if ( string.IsNullOrEmpty( InputListVariableName ) )
            {
                switch ( AggregateFunction )
                {
                    case AggregateFunctionEnum.Sum:
                        caption = Localizations.I18nWithContext( "Take sum", LocalizationContext );
                        break;
                    case AggregateFunctionEnum.Average:
                        caption = Localizations.I18nWithContext( "Take average", LocalizationContext );
                        break;
                    case AggregateFunctionEnum.Count:
                        caption = Localizations.I18nWithContext( "Count", LocalizationContext );
                        break;
                    case AggregateFunctionEnum.Minimum:
                        caption = Localizations.I18nWithContext( "Take minimum", LocalizationContext );
                        break;
                    case AggregateFunctionEnum.Maximum:
                        caption = Localizations.I18nWithContext( "Take maximum", LocalizationContext );
                        break;
                    case AggregateFunctionEnum.Any:
                        caption = Localizations.I18nWithContext( "Run any predicate over", LocalizationContext );
                        break;
                    case AggregateFunctionEnum.All:
                        caption = Localizations.I18nWithContext( "Run all predicate over", LocalizationContext );
                        break;
                    case AggregateFunctionEnum.Reduce:
                        caption = Localizations.I18nWithContext( "Run reducer over", LocalizationContext );
                        break;
                    default:
                        throw new System.Runtime.CompilerServices.SwitchExpressionException( AggregateFunction );
                }

                return caption;
            }

            // Count is excluded here even when an attribute is set, so a Count action always falls
            // through to the else branch and shows "Count {list}" without an attribute name.
            if ( AttributeId != null && AggregateFunction != AggregateFunctionEnum.Count )
            {
                switch ( AggregateFunction )
                {
                    case AggregateFunctionEnum.Sum:
                        // AttributeId.Name is read from the identifier itself, so the caption
                        // shows the stored name even if the attribute no longer resolves.
                        caption = Localizations.I18nWithContext( "Take sum of attribute '{0}' in {1}", LocalizationContext, AttributeId.Name, InputListVariableName );
                        break;
                    case AggregateFunctionEnum.Average:
                        caption = Localizations.I18nWithContext( "Take average of attribute '{0}' in {1}", LocalizationContext, AttributeId.Name, InputListVariableName );
                        break;
                    case AggregateFunctionEnum.Minimum:
                        caption = Localizations.I18nWithContext( "Take minimum of attribute '{0}' in {1}", LocalizationContext, AttributeId.Name, InputListVariableName );
                        break;
                    case AggregateFunctionEnum.Maximum:
                        caption = Localizations.I18nWithContext( "Take maximum of attribute '{0}' in {1}", LocalizationContext, AttributeId.Name, InputListVariableName );
                        break;
                    case AggregateFunctionEnum.Any:
                        caption = Localizations.I18nWithContext( "Run 'any' predicate over list {0}", LocalizationContext, InputListVariableName );
                        break;
                    case AggregateFunctionEnum.All:
                        caption = Localizations.I18nWithContext( "Run 'all' predicate over list {0}", LocalizationContext, InputListVariableName );
                        break;
                    case AggregateFunctionEnum.Reduce:
                        caption = Localizations.I18nWithContext( "Run reducer over {0}", LocalizationContext, InputListVariableName );
                        break;
                    default:
                        throw new System.ArgumentOutOfRangeException();
                }
            }
            else
            {
                switch ( AggregateFunction )
                {
                    case AggregateFunctionEnum.Sum:
                        caption = Localizations.I18nWithContext( "Take sum {0}", LocalizationContext, InputListVariableName );
                        break;
                    case AggregateFunctionEnum.Average:
                        caption = Localizations.I18nWithContext( "Take average {0}", LocalizationContext, InputListVariableName );
                        break;
                    case AggregateFunctionEnum.Count:
                        caption = Localizations.I18nWithContext( "Count {0}", LocalizationContext, InputListVariableName );
                        break;
                    case AggregateFunctionEnum.Minimum:
                        caption = Localizations.I18nWithContext( "Take minimum {0}", LocalizationContext, InputListVariableName );
                        break;
                    case AggregateFunctionEnum.Maximum:
                        caption = Localizations.I18nWithContext( "Take maximum {0}", LocalizationContext, InputListVariableName );
                        break;
                    case AggregateFunctionEnum.Any:
                        caption = Localizations.I18nWithContext( "Run 'any' predicate over list {0}", LocalizationContext, InputListVariableName );
                        break;
                    case AggregateFunctionEnum.All:
                        caption = Localizations.I18nWithContext( "Run 'all' predicate over list {0}", LocalizationContext, InputListVariableName );
                        break;
                    case AggregateFunctionEnum.Reduce:
                        caption = Localizations.I18nWithContext( "Run reducer over {0}", LocalizationContext, InputListVariableName );
                        break;
                    default:
                        throw new System.Runtime.CompilerServices.SwitchExpressionException( AggregateFunction );
                }
            }

            return caption;
        }

        /// <summary>
        /// Serialises the derived VariableDataType, so the persisted "Type" value tracks the
        /// function, expression flag and attribute instead of being stored separately.
        /// </summary>
        string GetDataTypeRuntime() => VariableDataType.ToStorage();

        /// <summary>
        /// Read-only and derived, with runtime retention; there is no setter because the value is
        /// recomputed from VariableDataType each time it is read.
        /// </summary>
        [ModelProperty( "Type", RetentionType.Runtime, SdkName = "dataTypeRuntime" )]
        private string DataTypeRuntime => GetDataTypeRuntime();

        [ModelProperty( "AggregateVariableName", RetentionType.Always, SdkName = "inputListVariableName" )]
        public string InputListVariableName
        {
            get => _inputListVariableName.Value;
            set => _inputListVariableName.Value = value;
        }

        /// <summary>
        /// Optional because Count and expression-based modes run without an attribute;
        /// UpdateFunction and UpdateUseExpression set it to null in those modes.
        /// </summary>
        [ModelProperty( "Attribute", RetentionType.Always, SdkName = "attribute", Optional = true )]
        public AttributeIdentifier AttributeId
        {
            get => _attributeId.Value;
            set => _attributeId.Value = value;
        }

        [ModelProperty( "Expression", RetentionType.Always, SdkName = "expression", Optional = true )]
        public MicroflowExpression Expression
        {
            get => _expression.Value;
            set => _expression.Value = value;
        }

        /// <summary>
        /// Chooses whether values come from Expression (true) or from AttributeId (false); Check
        /// and VariableDataType branch on this flag.
        /// </summary>
        [ModelProperty( "UseExpression", RetentionType.Always, SdkName = "useExpression" )]
        public bool UseExpression
        {
            get => _useExpression.Value;
            set => _useExpression.Value = value;
        }

        [ModelProperty( "AggregateFunction", RetentionType.Always, SdkName = "aggregateFunction" )]
        public AggregateFunctionEnum AggregateFunction
        {
            get => _aggregateFunction.Value;
            set => _aggregateFunction.Value = value;
        }

        /// <summary>
        /// Result type of the output variable. Example: Sum with UseExpression true gives Decimal;
        /// Sum over an Integer attribute gives the attribute's type; Sum with an unresolvable
        /// attribute gives Unknown; Reduce returns whatever ReduceDataType holds.
        /// </summary>
        public DataType VariableDataType
        {
            get
            {
                switch ( AggregateFunction )
                {
                    case AggregateFunctionEnum.Count:
                        return DataType.Integer;
                    case AggregateFunctionEnum.Average:
                        return DataType.Decimal;
                    case AggregateFunctionEnum.Sum:
                    case AggregateFunctionEnum.Minimum:
                    case AggregateFunctionEnum.Maximum:
                        // Expression-based Sum, Minimum and Maximum are typed Decimal whatever the
                        // expression returns, because no attribute type is available to copy.
                        if ( UseExpression )
                            return DataType.Decimal;
                        var attribute = Attribute;
                        if ( attribute == null )
                            return DataType.Unknown;
                        return DataType.FromAttribute( attribute );
                    case AggregateFunctionEnum.All:
                    case AggregateFunctionEnum.Any:
                        return DataType.Boolean;
                    case AggregateFunctionEnum.Reduce:
                        return ReduceDataType;
                    default:
                        return DataType.Unknown;
                }
            }
        }

        [ModelProperty( "VariableName", RetentionType.Always, SdkName = "outputVariableName" )]
        public string OutputVariableName
        {
            get => _outputVariableName.Value;
            set => _outputVariableName.Value = value;
        }

        [ModelProperty( "ReduceReturnDataType", RetentionType.Default, SdkName = "reduceReturnDataType" )]
        public DataTypeStorage ReduceReturnDataType
        {
            get => _reduceReturnDataType.Value;
            // A null value is rejected before storing. After storing, the action becomes the
            // value's Container so the storage object is owned by this action.
            set
            {
                if ( value == null )
                {
                    throw new ArgumentNullException( nameof( value ) );
                }
                _reduceReturnDataType.Value = value;
                value.Container = this;
            }
        }

        [ModelProperty( "ReduceInitialValueExpression", RetentionType.Always, SdkName = "reduceInitialValueExpression", Optional = true )]
        public MicroflowExpression ReduceInitialValueExpression
        {
            get => _reduceInitialValueExpression.Value;
            set => _reduceInitialValueExpression.Value = value;
        }

        /// <summary>
        /// Adds one error per broken rule instead of stopping at the first, so a single action can
        /// report several problems at once; each error is attached to this action.
        /// </summary>
        public override void Check( IProblems problems )
        {
            base.Check( problems );

            // Comparing with the default name detects an unset list, which gets the required-list
            // error and skips all lookups that depend on the input variable.
            if ( InputListVariableName == Microflows.Actions.AggregateAction.DEFAULT_INPUT_LIST_VARIABLE_NAME )
            {
                problems.AddError( ProblemDescriptions.CE0012__LIST_PROPERTY_REQUIRED ).At( this );
            }
            else
            {
                // Only variables in scope are considered. A name that matches nothing produces no
                // error here, and the entity and attribute checks below are skipped because they
                // need the variable.
                var inputVariable = ScopeVariables.FirstOrDefault( v => v.Name == InputListVariableName );
                if ( inputVariable != null && inputVariable.DataType.Kind != DataTypeKind.List )
                {
                    problems.AddError( ProblemDescriptions.CE0013__INPUT_VARIABLE_MUST_BE_OF_TYPE_LIST( InputListVariableName ) ).At( this );
                }

                // Membership is checked only in attribute mode with an attribute set and the input
                // variable found; if the list's entity does not resolve, the check is skipped
                // silently.
                if ( inputVariable != null && !UseExpression && AttributeId != null )
                {
                    if ( inputVariable.DataType.IsList )
                    {
                        IEntity entity = IdentifierUtil.Resolve( inputVariable.DataType.EntityId, this );
                        if ( entity != null )
                        {
                            // The attribute is resolved again on each comparison. An identifier
                            // that resolves to null matches no attribute, so it also triggers the
                            // "does not contain" error.
                            if ( entity.GetAttributes( true, true, false ).All( a => a != Attribute ) )
                            {
                                problems.AddError( ProblemDescriptions.CE0226__DOES_NOT_CONTAIN( Description.TypeAndName( entity, false, true ), Description.TypeAndName( Attribute, true, true ) ) ).At( this );
                            }
                        }
                    }
                }
            }

            if ( string.IsNullOrEmpty( OutputVariableName ) )
            {
                problems.AddError( ProblemDescriptions.CE0014__VARIABLE_PROPERTY_REQUIRED__AGGREGATEACTION ).At( this );
            }

            // In expression mode, Count may omit its expression. Reduce also needs an initial
            // value, and both omissions report the same "no expression" code, so a Reduce missing
            // both gets that error twice.
            if ( UseExpression )
            {
                if ( Expression == null && AggregateFunction != AggregateFunctionEnum.Count )
                    problems.AddError( ProblemDescriptions.CE0152__NO_EXPRESSION_SPECIFIED ).At( this );

                if ( AggregateFunction == AggregateFunctionEnum.Reduce && ReduceInitialValueExpression == null )
                {
                    problems.AddError( ProblemDescriptions.CE0152__NO_EXPRESSION_SPECIFIED ).At( this );
                }
            }
            else
            {
                // In attribute mode only Count may leave the attribute empty. Any, All and Reduce
                // also land here if UseExpression was switched off, and then they need an
                // attribute.
                if ( AttributeId == null )
                {
                    if ( AggregateFunction != AggregateFunctionEnum.Count )
                        problems.AddError( ProblemDescriptions.CE0015__AGGREGATE_FUNCTION_MUST_SPECIFY_VALID_ATTRIBUTE ).At( this );
                }
                else if ( !( GetProject().Resolve( AttributeId )?.Type is NumericAttributeTypeBase ) )
                {
                    problems.AddError( ProblemDescriptions.CE0016__ATTRIBUTE_MUST_BE_OF_TYPE_AUTONUMBER_DECIMAL_INTEGER_OR_LONG ).At( this );
                }
            }

            // Expressions are checked whenever they are set, whatever the current mode, so a
            // leftover expression can still report problems.
            if ( Expression != null )
            {
                Expression.Check( this, problems, string.Empty );
            }
            if ( ReduceInitialValueExpression != null )
            {
                ReduceInitialValueExpression.Check( this, problems, string.Empty );
            }
        }

        /// <summary>
        /// Both expressions are post-processed with the per-entity context, so the initial value
        /// expression also sees currentObject, and currentResult when the function is Reduce.
        /// </summary>
        public override void Postprocess()
        {
            if ( Expression != null )
            {
                Expression.PostProcess( CreateExpressionContextForEntity() );
            }
            if ( ReduceInitialValueExpression != null )
            {
                ReduceInitialValueExpression.PostProcess( CreateExpressionContextForEntity() );
            }
        }

        /// <summary>
        /// Only the input list reference is renamed. The output variable and any names used inside
        /// the expressions are not touched here.
        /// </summary>
        public void RenameVariable( string oldName, string newName )
        {
            if ( InputListVariableName == oldName )
            {
                InputListVariableName = newName;
            }
        }

        /// <summary>
        /// Reports the input list as the single used variable once it differs from the default
        /// name; otherwise the list is empty.
        /// </summary>
        public IList<string> GetUsedVariables()
        {
            if ( InputListVariableName != Microflows.Actions.AggregateAction.DEFAULT_INPUT_LIST_VARIABLE_NAME )
            {
                return ListUtil.New( InputListVariableName );
            }

            return new List<string>();
        }

        /// <summary>
        /// Entity of the input list's elements, or null when no variable in the container's scope
        /// has the input list name or its entity identifier does not resolve.
        /// </summary>
        public IEntity Entity
        {
            get
            {
                Variable variable = Container.ScopeVariables.Find( v  => v.Name == InputListVariableName );
                if ( variable == null )
                {
                    return null;
                }
                return variable.DataType.EntityId.TryResolve( this );
            }
        }

        /// <summary>
        /// Builds the context the expressions are evaluated in. If the input list or its entity
        /// cannot be found, it falls back to the plain context without currentObject.
        /// </summary>
        public IMicroflowExpressionContext CreateExpressionContextForEntity()
        {
            IEntity entity = Container.ScopeVariables.Find(v => v.Name == InputListVariableName)?.DataType.EntityId.TryResolve(this);
            if (entity == null)
            {
                return CreateExpressionContext();
            }
            // currentObject is typed as an object of the list's entity; Reduce also gets
            // currentResult typed as VariableDataType, that is the configured reduce type, so the
            // reducer can use the value built so far.
            IEnumerable<Variable> variables = Container.ScopeVariables.Append(new Variable("currentObject", DataType.Object(entity), true));
            if (AggregateFunction == AggregateFunctionEnum.Reduce)
            {
                variables = variables.Append(new Variable("currentResult", VariableDataType, true));
            }
            // VariableDataType is passed as the expected result type. If the container has no
            // microflow, this returns null rather than the fallback context.
            return Container.GetMicroflow()?.CreateExpressionContext(variables, VariableDataType);
        }

        public IMicroflowExpressionContext CreateInitialExpressionContextForEntity()
        {
            return CreateExpressionContext();
        }

        /// <summary>
        /// The function is written first so the type-dependent getters see the new function, then
        /// settings the new mode cannot use are cleared. Each write goes through an UndoAware, so
        /// the changes are recorded for undo.
        /// </summary>
        public void UpdateFunction( AggregateFunctionEnum function )
        {
            AggregateFunction = function;
            switch ( function )
            {
                // Count reads no values at all, so attribute, expression mode, expression and
                // initial value are all cleared.
                case AggregateFunctionEnum.Count:
                    AttributeId = null;
                    UseExpression = false;
                    Expression = null;
                    ReduceInitialValueExpression = null;
                    break;
                case AggregateFunctionEnum.Any:
                // Predicates always work on expressions, so expression mode is forced on; the
                // reducer's initial value does not apply and is cleared.
                case AggregateFunctionEnum.All:
                    AttributeId = null;
                    UseExpression = true;
                    ReduceInitialValueExpression = null;
                    break;
                // Reduce keeps its existing Expression and initial value, so switching between
                // reducers and predicates does not lose the per-item expression.
                case AggregateFunctionEnum.Reduce:
                    AttributeId = null;
                    UseExpression = true;
                    break;
                // Sum, Average, Minimum and Maximum land here. The attribute and expression
                // settings are left as they are, and the reduce settings go back to the
                // constructor defaults: no initial value and a Boolean return type.
                default:
                    ReduceInitialValueExpression = null;
                    ReduceReturnDataType = new BooleanType( this );
                    break;
            }
        }

        /// <summary>
        /// Clears the setting that belongs to the mode being left: turning expressions on drops the
        /// attribute, turning them off drops the expression.
        /// </summary>
        public void UpdateUseExpression( bool useExpression )
        {
            UseExpression = useExpression;
            if ( UseExpression )
            {
                AttributeId = null;
            }
            else
            {
                Expression = null;
            }
        }

        public static IList<DataTypeKind> GetAllowedVariableTypes()
        {
            return ALLOWED_VARIABLE_TYPES.ToList();
        }

        /// <summary>
        /// Each UndoAware is created with this action as owner and the DEFAULT_* constants as
        /// starting values, so a new action is an unconfigured Count with a Boolean reduce return
        /// type.
        /// </summary>
        public AggregateAction( ActionActivity container ) : base( container )
        {
            _inputListVariableName = new UndoAware<string>( this, Microflows.Actions.AggregateAction.DEFAULT_INPUT_LIST_VARIABLE_NAME );
            _attributeId = new UndoAware<AttributeIdentifier>( this, null );
            _expression = new UndoAware<MicroflowExpression>( this, null );
            _useExpression = new UndoAware<bool>( this, Microflows.Actions.AggregateAction.DEFAULT_USE_EXPRESSION );
            _aggregateFunction = new UndoAware<AggregateFunctionEnum>( this, Microflows.Actions.AggregateAction.DEFAULT_AGGREGATE_FUNCTION );
            _outputVariableName = new UndoAware<string>( this, Microflows.Actions.AggregateAction.DEFAULT_OUTPUT_VARIABLE_NAME );

            _reduceReturnDataType = new UndoAware<DataTypeStorage>( this, new BooleanType( this ) );
            _reduceInitialValueExpression = new UndoAware<MicroflowExpression>( this, null );
        }

        /// <summary>
        /// The attribute is passed to the callback unconditionally, even when null; each expression
        /// reports its own usages only when it is set, under its own label.
        /// </summary>
        public void CollectUsages( AddUsageCallback addUsage )
        {
            addUsage( this, AttributeId, "Attribute" );
            if ( Expression != null )
            {
                Expression.CollectUsages( addUsage, this, "Expression" );
            }
            if ( ReduceInitialValueExpression != null )
            {
                ReduceInitialValueExpression.CollectUsages( addUsage, this, "Reduce initial value expression" );
            }
        }

        public override string GetHelpPageName()
        {
            return "aggregate-list";
        }

        /// <summary>
        /// Explicit interface mapping so code that treats actions as variable sources reads and
        /// renames OutputVariableName.
        /// </summary>
        string IVariableSource.VariableName
        {
            get => OutputVariableName;
            set => OutputVariableName = value;
        }
    }

    /// <summary>
    /// Static helpers used around AggregateAction; the this-parameter methods read the action's
    /// mode without changing it.
    /// </summary>
    public static class AggregateActionExtensions
    {
        private static readonly DataTypeKind[] ALLOWED_VARIABLE_TYPES = new DataTypeKind[]
        {
            DataTypeKind.Boolean,
            DataTypeKind.Integer
        };

        /// <summary>
        /// Lazy iterator that yields nothing when the variable is null, is not a list, or its
        /// entity does not resolve; otherwise it yields the identifiers of the entity's attributes
        /// whose type derives from NumericAttributeTypeBase.
        /// </summary>
        public static IEnumerable<AttributeIdentifier> GetAttributesValidForAggregateAction( IHasContext context, IVariable inputVariable )
        {
            if ( inputVariable == null )
            {
                yield break;
            }

            DataType type = inputVariable.DataType;

            if ( type.Kind != DataTypeKind.List )
            {
                yield break;
            }

            IEntity entity = IdentifierUtil.Resolve( type.EntityId, context );

            if (entity == null) yield break;

            foreach ( IAttr attribute in entity.GetAttributes( true, true, false ) )
            {
                var numericType = attribute.Type as NumericAttributeTypeBase;
                if ( numericType != null )
                {
                    yield return attribute.Identifier;
                }
            }
        }

        /// <summary>
        /// Joins the enum member name with the attribute name. Example: Sum with attribute "Amount"
        /// gives "SumAmount"; Count with any attribute gives "Count"; a null attribute gives just
        /// the function name.
        /// </summary>
        public static string SuggestVariableName( AggregateFunctionEnum aggregateFunction, [CanBeNull] AttributeIdentifier attributeId ) =>
            $"{aggregateFunction}{(aggregateFunction != AggregateFunctionEnum.Count && attributeId != null ? attributeId.Name : "" )}";

        /// <summary>
        /// True only in attribute mode with a function other than Count. Example: Maximum with
        /// UseExpression false gives true; Count, or any function in expression mode, gives false.
        /// </summary>
        public static bool ShouldHaveAttributeDefined( this AggregateAction action )
        {
            return !action.UseExpression && action.AggregateFunction != AggregateFunctionEnum.Count;
        }

        /// <summary>
        /// Any, All and Reduce need an expression even if UseExpression is false; other functions
        /// need one only in expression mode.
        /// </summary>
        public static bool ShouldHaveExpressionDefined( this AggregateAction action )
        {
            return action.UseExpression
                || action.AggregateFunction == AggregateFunctionEnum.Any
                || action.AggregateFunction == AggregateFunctionEnum.All
                || action.AggregateFunction == AggregateFunctionEnum.Reduce
            ;
        }

        /// <summary>
        /// Only the reducer takes an initial value, whatever the expression flag says.
        /// </summary>
        public static bool ShouldHaveInitialExpressionDefined( this AggregateAction action )
        {
            return action.AggregateFunction == AggregateFunctionEnum.Reduce ;
        }

        /// <summary>
        /// Returns a new list copied from the Boolean and Integer array, so callers can change the
        /// result without affecting the shared array.
        /// </summary>
        public static List<DataTypeKind> GetAllowedVariableTypes()
        {
            return ALLOWED_VARIABLE_TYPES.ToList();
        }
    }
}
