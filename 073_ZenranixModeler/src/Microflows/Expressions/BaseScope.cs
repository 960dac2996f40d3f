/*
 * Supplies the top-level autocomplete list for a microflow expression. The list covers the
 * literals true, false and empty, visible constants, function and operator names, variables,
 * either enumerations or the values of one enumeration, and runtime tokens. All of these are
 * gathered into one list and sorted. The context provides the documents, functions and variables.
 * Whether functions are listed once per signature is read from command-line options in the
 * constructor. OrderAutoCompletionItems is public and static so the member scopes sort their
 * entity options the same way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Expressions;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.Microflows.Expressions {
    internal class BaseScope : AutoCompleteScope {
        private readonly IMicroflowExpressionContext context;
        private readonly bool includeFunctionOverloads;

        internal BaseScope(IMicroflowExpressionContext context) {
            this.context = context;
            // The option is resolved once through the service locator, so the overload setting
            // stays fixed for the life of this scope.
            var optionProvider = Utility.DIContainer.ServiceLocator.Resolve<Utility.CommandLine.IOptionProvider>();
            includeFunctionOverloads = optionProvider.Options.IsOptionSpecified<EnableAutoCompletionTypesOption>();
        }

        /// <summary>
        /// Only the enumeration source depends on the typed text; every other source gives the same
        /// entries whatever has been typed.
        /// </summary>
        internal override IEnumerable<AutoCompleteOption> GetAutoCompleteOptions(string completionText) {
            var allOptions = new List<AutoCompleteOption>();

            allOptions.AddRange(LiteralOptions);
            allOptions.AddRange(ConstantOptions);
            allOptions.AddRange(FunctionOptions);
            allOptions.AddRange(VariableOptions);
            allOptions.AddRange(EnumerationOptions(completionText));
            allOptions.AddRange(RuntimeTokenOptions);
            // ToList evaluates the lazy sources now, against the context as it is at this call.
            return OrderAutoCompletionItems(allOptions, completionText).ToList();
        }

        /// <summary>
        /// Options are sorted first by the OptionType value, which groups them by kind. Within a
        /// kind, they are sorted by the index FirstTextMatchIndex returns for completionText, and
        /// then alphabetically by TextToMatch.
        /// </summary>
        public static IEnumerable<AutoCompleteOption> OrderAutoCompletionItems(IEnumerable<AutoCompleteOption> options, string completionText) {
            return options
                .OrderBy(option => option.OptionType)
                .ThenBy(option => option.FirstTextMatchIndex(completionText))
                .ThenBy(option => option.TextToMatch);
        }

        private static IEnumerable<AutoCompleteOption> LiteralOptions {
            get {
                var boolDataType = DataType.FromKind(DataTypeKind.Boolean);
                var emptyDataType = DataType.FromKind(DataTypeKind.Empty);
                // No TextToInsert is set on these literals. The literal "empty" gets its own Empty
                // option type so it sorts apart from true and false.
                return new[] {
                    new AutoCompleteOption {TextToMatch = "true", ReturnType = boolDataType, OptionType = AutoCompleteOptionType.Constant},
                    new AutoCompleteOption {TextToMatch = "false", ReturnType = boolDataType, OptionType = AutoCompleteOptionType.Constant},
                    new AutoCompleteOption {TextToMatch = "empty", ReturnType = emptyDataType, OptionType = AutoCompleteOptionType.Empty}
                };
            }
        }

        private IEnumerable<AutoCompleteOption> ConstantOptions {
            get {
                // Constants are matched with "@" in front of their identifier, so an identifier X
                // is offered as "@X".
                return context.GetVisibleDocuments<Constants.IConstant>()
                    .Select(constant => new AutoCompleteOption {
                        TextToMatch = $"@{constant.Identifier}",
                        ReturnType = constant.DataType,
                        OptionType = AutoCompleteOptionType.Constant
                    });
            }
        }

        private IEnumerable<AutoCompleteOption> FunctionOptions {
            get { return context.Functions.SelectMany(CreateFunctionOptions); }
        }

        /// <summary>
        /// When overloads are enabled and the definition exposes signatures, one option is produced
        /// per signature and yield break skips the plain option. A definition with an empty
        /// signature list therefore contributes nothing. In every other case, a single option is
        /// produced with no parameter or return types.
        /// </summary>
        private IEnumerable<AutoCompleteOption> CreateFunctionOptions(KeyValuePair<string, IFunctionDefinition<Expr>> keyValuePair) {
            if (includeFunctionOverloads) {
                if (keyValuePair.Value is IHasSignatures functionDefinition) {
                    foreach (var functionSignature in functionDefinition.Signatures) {
                        yield return CreateFunctionOptionWithSignature(keyValuePair, functionSignature);
                    }
                    yield break;
                }
            }
            yield return CreateFunctionOption(keyValuePair);
        }

        private static AutoCompleteOption CreateFunctionOptionWithSignature(KeyValuePair<string, IFunctionDefinition<Expr>> keyValuePair, AutoCompleteSignature signature) {
            // Starting from the plain option keeps TextToMatch and OptionType identical across
            // overloads; only the insert text, parameter types and return type differ.
            var option = CreateFunctionOption(keyValuePair);
            option.TextToInsert = GetFunctionTextToInsert(keyValuePair, signature);
            option.ParameterTypes = signature.ParameterTypes;
            option.ReturnType = signature.ReturnType;
            return option;
        }

        private static AutoCompleteOption CreateFunctionOption(KeyValuePair<string, IFunctionDefinition<Expr>> keyValuePair) {
            return new AutoCompleteOption {
                TextToMatch = keyValuePair.Key,
                OptionType = IsPrefixFunction(keyValuePair.Key) ? AutoCompleteOptionType.Function : AutoCompleteOptionType.Operator
            };
        }

        private static string GetFunctionTextToInsert(KeyValuePair<string, IFunctionDefinition<Expr>> keyValuePair,
            AutoCompleteSignature signature) {
            var isPrefixFunction = IsPrefixFunction(keyValuePair.Key);
            var hasParameters = signature.ParameterTypes.Any();
            if (isPrefixFunction) {
                // A prefix function gets an opening parenthesis, which is closed at once when the
                // signature has no parameters: key f inserts "f(" with parameters and "f()"
                // without.
                return keyValuePair.Key + "(" + (hasParameters ? "" : ")");
            }
            // Operators insert only their symbol.
            return keyValuePair.Key;
        }

        private static bool IsPrefixFunction(string textToInsert) {
            // An empty key gives '\0' from FirstOrDefault, so it counts as an operator, as does
            // any key starting with a digit or a symbol.
            char firstChar = textToInsert.FirstOrDefault(); // Only first character is used to decide wether the option is a prefix or an infix, assuming the user has followed the naming scheme
            return firstChar >= 'a' && firstChar <= 'z' // First letter is lower-case --> Prefix
                || firstChar >= 'A' && firstChar <= 'Z'; // First letter is upper-case --> Prefix
        }

        private IEnumerable<AutoCompleteOption> VariableOptions {
            get {
                return context.GetVariables().Select(variable => new AutoCompleteOption {
                    TextToMatch = '$' + variable.Name,
                    TextToInsert = '$' + variable.Name,
                    ReturnType = variable.DataType,
                    OptionType = AutoCompleteOptionType.Variable
                });
            }
        }

        private IEnumerable<AutoCompleteOption> EnumerationOptions(string completionText) {
            // The number of dots in the typed text decides between listing enumerations and
            // listing the values of one enumeration.
            return IsEnumValue(completionText) ? EnumerationValueOptions(completionText) : EnumOptions;
        }

        private static bool IsEnumValue(string completionText) {
            // This is true only when the text has at least two dots. In "Module.Colors.Re" the
            // first dot is at 6 and the last at 13, so values are listed. With one dot, or none
            // (both indexes are -1), the two indexes are equal and enumerations are listed
            // instead.
            return completionText.IndexOf('.') != completionText.LastIndexOf('.');
        }

        private IEnumerable<AutoCompleteOption> EnumerationValueOptions(string completionText) {
            // Everything before the last dot names the enumeration, so "Module.Colors.Re" gives
            // "Module.Colors".
            var enumerationName = completionText.Substring(0, completionText.LastIndexOf('.'));
            var identifier = Enumerations.EnumerationIdentifier.FromString(enumerationName);
            var enumeration = identifier.Resolve(context);
            // An enumeration name that does not resolve gives an empty list rather than an error.
            return (enumeration?.Values ?? Enumerable.Empty<Enumerations.IEnumerationValue>())
                .Select(enumValue => new AutoCompleteOption {
                    TextToMatch = enumerationName + "." + enumValue.Name,
                    ReturnType = DataType.FromEnumeration(enumeration),
                    OptionType = AutoCompleteOptionType.EnumValue
                });
        }

        private IEnumerable<AutoCompleteOption> EnumOptions {
            get {
                // Enumerations are matched by their module name plus their own name. Their return
                // type is built from an identifier, whereas value options use the resolved
                // enumeration.
                return context.GetVisibleDocuments<Enumerations.Enumeration>()
                    .Select(enumeration => new AutoCompleteOption {
                        TextToMatch = enumeration.GetModule().Name + "." + enumeration.Name,
                        ReturnType = DataType.FromEnumerationId(new Enumerations.EnumerationIdentifier(new ModuleIdentifier(enumeration.GetModule().Name), enumeration.Name)),
                        OptionType = AutoCompleteOptionType.Enum
                    });
            }
        }

        private static IEnumerable<AutoCompleteOption> RuntimeTokenOptions {
            get {
                // The current-user token is typed as an object of the System.User entity. The
                // current date-time token and every begin/end token are typed as DateTime.
                var intentionalCurrentUserOption = CreateRuntimeTokenOption(RuntimeTokens.CURRENT_USER_TOKEN, DataType.Object(EntityIdentifier.FromString("System.User")));
                var intentionalDateTimeOption =
                    CreateRuntimeTokenOption(RuntimeTokens.CURRENT_DATE_TIME_TOKEN, DataType.DateTime);

                var runtimeTokenOptions = RuntimeTokens.GetBeginEndTokens().Select(token =>
                    CreateRuntimeTokenOption(token, DataType.DateTime));
                return new[] { intentionalCurrentUserOption, intentionalDateTimeOption }.Concat(runtimeTokenOptions);
            }
        }

        private static AutoCompleteOption CreateRuntimeTokenOption(string token, DataType returnType) {
            // Token options set only TextToMatch, taking it from RuntimeTokens.ToTokenExpression.
            return new AutoCompleteOption {
                TextToMatch = RuntimeTokens.ToTokenExpression(token),
                ReturnType = returnType,
                OptionType = AutoCompleteOptionType.RuntimeToken
            };
        }
    }
}
