/*
 * Type-checks function calls in expressions. A derived library registers definitions by name into
 * a shared dictionary, and GetFunctions exposes that dictionary. FunctionChecker looks the called
 * name up in the context's function table, checks every argument and passes the resulting types to
 * the definition. SimpleFunction takes the first FunctionSignature whose parameter kinds accept
 * those types and yields its return type, or reports an invalid-signature error using a custom
 * provider or a generated message. Signatures are also turned into autocomplete signatures in
 * which object, list and enumeration kinds become their generic "any" kinds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Expressions;
using static Zenranix.Modeler.Internationalization.Localizations;

namespace Zenranix.Modeler.Expressions
{
    public class CommonFunctionLibrary<TExpr>
    {
        /// <summary>
        /// Short aliases for DataTypeKind values, so derived libraries can write parameter and
        /// return kinds compactly when building signatures.
        /// </summary>
        protected const DataTypeKind BOOL = DataTypeKind.Boolean;
        protected const DataTypeKind INT = DataTypeKind.Integer;
        protected const DataTypeKind FLOAT = DataTypeKind.Float;
        protected const DataTypeKind DECIMAL = DataTypeKind.Decimal;
        protected const DataTypeKind STRING = DataTypeKind.String;
        protected const DataTypeKind DATE_TIME = DataTypeKind.DateTime;
        protected const DataTypeKind ENUMERATION = DataTypeKind.Enumeration;
        protected const DataTypeKind OBJECT = DataTypeKind.Object;
        protected const DataTypeKind LIST = DataTypeKind.List;
        protected const DataTypeKind ID = DataTypeKind.Id;
        protected const DataTypeKind ID_LIST = DataTypeKind.IdList;
        protected const DataTypeKind EMPTY = DataTypeKind.Empty;
        protected const DataTypeKind OPTIONAL_DATE_TIME = DataTypeKind.OptionalDateTime;
        protected const DataTypeKind OPTIONAL_INT = DataTypeKind.OptionalInteger; 
        protected const DataTypeKind OPTIONAL_DECIMAL = DataTypeKind.OptionalDecimal;
        protected const DataTypeKind OPTIONAL_FLOAT = DataTypeKind.OptionalFloat;
        
        
        /// <summary>
        /// Keyed by function name, which is taken from each definition's Name.
        /// </summary>
        protected readonly IDictionary<string, IFunctionDefinition<TExpr>> functions;

        protected CommonFunctionLibrary()
        {
            functions = new Dictionary<string, IFunctionDefinition<TExpr>>();
        }

        /// <summary>
        /// Uses Dictionary.Add, so registering a second definition with a name already present
        /// throws instead of replacing the first.
        /// </summary>
        protected void AddFunction(IFunctionDefinition<TExpr> functionDefinition)
        {
            functions.Add(functionDefinition.Name, functionDefinition);
        }

        protected static IFunctionDefinition<TExpr> CreateSimpleFunction(string name,
            IEnumerable<DataTypeKind> parameterTypes, DataTypeKind returnType, ICustomErrorMessageProvider<TExpr> customErrorMessageProvider = null)
        {
            return new SimpleFunction<TExpr>(name, parameterTypes, returnType, customErrorMessageProvider);
        }

        /// <summary>
        /// The optional validator runs only after one of the signatures has matched, and returning
        /// false makes the call's type Unknown.
        /// </summary>
        protected static IFunctionDefinition<TExpr> CreateSimpleFunction(string name, IEnumerable<FunctionSignature> signatures,
            ICustomErrorMessageProvider<TExpr> customErrorMessageProvider = null,
            Func<IList<TExpr>, ErrorCollection, TextRange, bool> customSignatureValidator = null)
        {
            return new SimpleFunction<TExpr>(name, signatures, customErrorMessageProvider, customSignatureValidator);
        }

        /// <summary>
        /// Builds a binary operator that takes exactly two Boolean arguments and returns Boolean. A
        /// mismatch is reported with the operator-style logical messages instead of the generic
        /// function message.
        /// </summary>
        protected static IFunctionDefinition<TExpr> CreateLogicalFunction(string name)
        {
            return CreateSimpleFunction(name, new[] { DataTypeKind.Boolean, DataTypeKind.Boolean }, DataTypeKind.Boolean,
                new LogicalErrorMessageProvider<TExpr>());
        }

        /// <summary>
        /// Returns the field itself, so callers see later registrations, and any change they make
        /// alters this library's table.
        /// </summary>
        public IDictionary<string, IFunctionDefinition<TExpr>> GetFunctions()
        {
            return functions;
        }
    }

    public class ComparisonErrorMessageProvider<TExpr> : ICustomErrorMessageProvider<TExpr>
    {
        public Internationalization.LocalizableString GetInvalidSignatureMessage(string name, IList<TExpr> arguments,
            IList<DataType> argumentTypes)
        {
            // Fewer than two argument types is treated as a missing operand. For example, one
            // Integer argument gives the "expected two operands" message, and so does zero
            // arguments.
            return argumentTypes.Count >= 2
                ? Internationalization.Localizations.I18n("Invalid argument types {0} and {1}.\nOperator '{2}' can compare numbers, dates or strings.", argumentTypes[0], argumentTypes[1], name)
                : Internationalization.Localizations.I18n("Insufficient amount of operands for operator '{0}', expected two operands instead of one.", name);
        }
    }

    public class FunctionChecker<TContext, TExpr> where TContext: IExpressionContext<TExpr> 
        where TExpr: IExpr<TContext>
    {
        /// <summary>
        /// Returns Unknown for an unknown function name, and also when any argument fails to
        /// type-check. Otherwise the function definition decides the result type.
        /// </summary>
        public DataType Check(TContext context,string functionName, IList<TExpr> arguments, TextRange range, ErrorCollection errors)
        {
            var function = context.Functions.GetOrDefault(functionName);
            if (function == null)
            {
                errors.LegacyAddError("Unknown function '{0}'.".I18n(functionName), range);
                return DataType.Unknown;
            }

            // ToList forces every argument to be checked before the unknown test below, so errors
            // inside all arguments get collected, not only those in the first bad one.
            var argumentTypes = arguments.Select(argument => argument.Check(context, errors)).ToList();
            // When an argument's type is already unknown, its error has been reported, so the
            // signature check is skipped to avoid a second error about the same call.
            if (argumentTypes.Any(t => t.IsUnknown))
            {
                return DataType.Unknown;
            }

            return function.Check(context, errors, range, arguments, argumentTypes);
        }
    }

    public abstract class FunctionDefinitionBase<TExpr> : IFunctionDefinition<TExpr>
    {
        private readonly string name;

        protected FunctionDefinitionBase(string name)
        {
            this.name = name;
        }

        public string Name => name;

        public abstract DataType Check(Projects.IHasContext context, ErrorCollection errors, TextRange range,
            IList<TExpr> arguments, IList<DataType> argumentTypes);
    }

    /// <summary>
    /// One accepted list of parameter kinds with its return kind. The parameter kinds are copied
    /// into a list once, at construction.
    /// </summary>
    public sealed class FunctionSignature
    {
        private readonly IList<DataTypeKind> parameterTypes;
        private readonly DataTypeKind returnType;

        public FunctionSignature(IEnumerable<DataTypeKind> parameterTypes, DataTypeKind returnType)
        {
            this.parameterTypes = parameterTypes.ToList();
            this.returnType = returnType;
        }

        public IList<DataTypeKind> ParameterTypes => parameterTypes;

        public DataTypeKind ReturnType => returnType;

        /// <summary>
        /// A match needs equal counts and every argument compatible with its parameter at the same
        /// position. For example, parameters (Integer, String) against a single Integer argument
        /// fail on count before any kind is compared.
        /// </summary>
        public bool IsMatch(IList<DataType> argumentTypes)
        {
            return
                argumentTypes.Count == parameterTypes.Count
                && !parameterTypes.Zip(argumentTypes, TypesMatch).Contains(false);
        }

        private static bool TypesMatch(DataTypeKind expectedKind, DataType actualType)
        {
            // Compatibility is whatever DataType.GetCompatibleKinds lists for the expected kind,
            // so an argument of a different kind can still be accepted.
            return DataType.GetCompatibleKinds(expectedKind).Contains(actualType.Kind);
        }
    }

    internal class LogicalErrorMessageProvider<TExpr> : ICustomErrorMessageProvider<TExpr>
    {
        public Internationalization.LocalizableString GetInvalidSignatureMessage(string name, IList<TExpr> arguments,
            IList<DataType> argumentTypes)
        {
            // Same shape as the comparison provider, but the wording says the operator expects
            // boolean arguments.
            return argumentTypes.Count >= 2
            ? Internationalization.Localizations.I18n("Invalid argument types {0} and {1}.\nOperator '{2}' expects boolean arguments.", argumentTypes[0], argumentTypes[1], name)
                : Internationalization.Localizations.I18n("Insufficient amount of operands for operator '{0}', expected two operands instead of one.", name);
        }
    }

    /// <summary>
    /// Accepts a call when any one of its fixed signatures matches the argument types. It can also
    /// expose those signatures for autocomplete.
    /// </summary>
    public sealed class SimpleFunction<TExpr> : FunctionDefinitionBase<TExpr>, Microflows.Expressions.IHasSignatures
    {
        private readonly IList<FunctionSignature> signatures;
        private readonly ICustomErrorMessageProvider<TExpr> customErrorMessageProvider;
        private readonly Func<IList<TExpr>, ErrorCollection, TextRange, bool> customSignatureValidator;

        public SimpleFunction(string name, IEnumerable<DataTypeKind> parameterTypes, DataTypeKind returnType,
            ICustomErrorMessageProvider<TExpr> customErrorMessageProvider = null)
            : this(name, new[] { new FunctionSignature(parameterTypes, returnType) }, customErrorMessageProvider)
        {
        }

        public SimpleFunction(string name, IEnumerable<FunctionSignature> signatures,
            ICustomErrorMessageProvider<TExpr> customErrorMessageProvider = null,
            Func<IList<TExpr>, ErrorCollection, TextRange, bool> customSignatureValidator = null) : base(name)
        {
            this.signatures = signatures.ToList();
            this.customErrorMessageProvider = customErrorMessageProvider;
            // The default validator accepts everything, so Check can call it without a null test.
            this.customSignatureValidator = customSignatureValidator ?? ((arguments, errors, range) => true);
        }

        public override DataType Check(Projects.IHasContext context, ErrorCollection errors, TextRange range, IList<TExpr> arguments, IList<DataType> argumentTypes)
        {
            // The first matching signature wins, so when several signatures accept the same
            // arguments, their order decides the return type.
            var signature = signatures.FirstOrDefault(s => s.IsMatch(argumentTypes));
            if (signature == null)
            {
                Internationalization.LocalizableString message;
                if (customErrorMessageProvider != null)
                {
                    message = customErrorMessageProvider.GetInvalidSignatureMessage(Name, arguments, argumentTypes);
                }
                else
                {
                    // If every signature has no parameters, the text is "no arguments". Otherwise
                    // it is "argument types " followed by each shown signature's type list, joined
                    // by commas and a final " or ", such as "(A), (B) or (C)".
                    Internationalization.LocalizableString expectedTypesText = signatures.All(s => !s.ParameterTypes.Any())
                        ? (Internationalization.LocalizableString)"no arguments"
                        : Internationalization.Localizations.I18n("argument types ").Concat(signatures.Where(ShowToUser)
                              .Select(s => GetTypesText(s.ParameterTypes)).CommasAnd((string)" or ".I18n()));

                    // The actual types are shown by kind only, using the same caption format as
                    // the expected ones.
                    var actualTypesText = GetTypesText(argumentTypes.Select(t => t.Kind));
                    message =
                        Internationalization.Localizations.I18n(
                            "Invalid argument types {0}.\nFunction '{1}' expects {2}.", actualTypesText, Name, expectedTypesText);
                }

                errors.LegacyAddError(message, range);
                return DataType.Unknown;
            }

            // No error is added here when the validator rejects the call, so any message for that
            // case has to come from the validator.
            return customSignatureValidator(arguments, errors, range) ? DataType.FromKind(signature.ReturnType) : DataType.Unknown;
        }

        /// <summary>
        /// Signatures with an Empty parameter still take part in matching, but they are left out of
        /// the expected-types text in error messages.
        /// </summary>
        private static bool ShowToUser(FunctionSignature signature)
        {
            return !signature.ParameterTypes.Contains(DataTypeKind.Empty);
        }

        private static string GetTypesText(IEnumerable<DataTypeKind> types)
        {
            // Formats kinds by their enum captions inside parentheses, comma-separated, for
            // example "(A, B)"; an empty sequence gives "()".
            return "(" + types.Select(Zenranix.Modeler.Utility.EnumUtil.GetCaption).CommaSeparated() + ")";
        }

        /// <summary>
        /// Exposes every signature for autocomplete, including those hidden from error messages.
        /// The sequence is lazy and is rebuilt on each enumeration.
        /// </summary>
        public IEnumerable<Microflows.Expressions.AutoCompleteSignature> Signatures =>
            signatures.Select(FromFunctionSignature);

        private static Microflows.Expressions.AutoCompleteSignature FromFunctionSignature(
            FunctionSignature functionSignature) =>
            new Microflows.Expressions.AutoCompleteSignature
            {
                ParameterTypes = functionSignature.ParameterTypes.Select(ConvertFromDataTypeKind),
                ReturnType = ConvertFromDataTypeKind(functionSignature.ReturnType)
            };

        /// <summary>
        /// Enumeration, List and Object become the AnyEnumeration, AnyList and AnyObject kinds.
        /// Every other kind maps to itself.
        /// </summary>
        private static DataType ConvertFromDataTypeKind(DataTypeKind kind) =>
            kind switch
            {
                DataTypeKind.Enumeration => DataType.FromKind(DataTypeKind.AnyEnumeration),
                DataTypeKind.List => DataType.FromKind(DataTypeKind.AnyList),
                DataTypeKind.Object => DataType.FromKind(DataTypeKind.AnyObject),
                _ => DataType.FromKind(kind)
            };
    }
}
