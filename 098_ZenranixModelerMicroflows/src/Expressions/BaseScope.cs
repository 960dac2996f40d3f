/*
 * Builds the autocomplete suggestions for a microflow expression from several groups: the literals
 * true, false and empty, project constants, functions from the context, variables, enumerations or
 * enumeration values, and runtime tokens. GetAutoCompleteOptions collects every group from the
 * shared context into one list. It then sorts that list with OrderAutoCompletionItems, which the
 * member scopes also reuse. The typed text does not filter anything; it only picks which
 * enumeration group is offered and affects the sort order. Whether functions expand into one
 * suggestion per signature is read once per instance from an option resolved through the service
 * locator.
 */
using MoreLinq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Constants;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;
using Zenranix.Modeler.Utility.DIContainer;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.Microflows.Expressions
{
    /// <param name="context">Context of the microflow</param>
    public record BaseScope(IMicroflowExpressionContext context) : AutoCompleteScope
    {
        /// <summary>
        /// This is evaluated once when the record is created, so changing the option later does not
        /// affect an existing scope. When it is set, CreateFunctionOptions emits one option per
        /// signature.
        /// </summary>
        private readonly bool includeFunctionOverloads = ServiceLocator.ObsoleteResolve<IOptionProvider>().Options.IsOptionSpecified<EnableAutoCompletionTypesOption>();

        /// <inheritdoc/>
        public override IEnumerable<AutoCompleteOption> GetAutoCompleteOptions(string completionText)
        {
            var options = new List<AutoCompleteOption>();
            options.AddRange(LiteralOptions);
            options.AddRange(ConstantOptions);
            options.AddRange(FunctionOptions);
            options.AddRange(VariableOptions);
            // Enumerations are the only group that depends on the typed text. Every other group is
            // the same for any input.
            options.AddRange(EnumerationOptions(completionText));
            options.AddRange(RuntimeTokenOptions);
            return OrderAutoCompletionItems(options, completionText).ToList();
        }

        /// <summary>
        /// Sorts by the numeric order of the option type, so each kind stays together. Within a
        /// kind it sorts by the index FirstTextMatchIndex reports for completionText, and ties fall
        /// back to alphabetical TextToMatch.
        /// </summary>
        public static IEnumerable<AutoCompleteOption> OrderAutoCompletionItems(IEnumerable<AutoCompleteOption> options, string completionText) => options.OrderBy(option => option.OptionType).ThenBy(option => option.FirstTextMatchIndex(completionText)).ThenBy(option => option.TextToMatch);

        /// <summary>
        /// A new list is built on each access. True and false are typed as Constant, while empty
        /// has its own Empty type and therefore sorts in its own group.
        /// </summary>
        private static IEnumerable<AutoCompleteOption> LiteralOptions
        {
            get
            {
                var booleanType = DataType.FromKind(DataTypeKind.Boolean);
                var emptyType = DataType.FromKind(DataTypeKind.Empty);

                return new List<AutoCompleteOption>
                {
                    new AutoCompleteOption
                    {
                        TextToMatch = "true",
                        ReturnType = booleanType,
                        OptionType = AutoCompleteOptionType.Constant
                    },
                    new AutoCompleteOption
                    {
                        TextToMatch = "false",
                        ReturnType = booleanType,
                        OptionType = AutoCompleteOptionType.Constant
                    },
                    new AutoCompleteOption
                    {
                        TextToMatch = "empty",
                        ReturnType = emptyType,
                        OptionType = AutoCompleteOptionType.Empty
                    }
                };
            }
        }

        private IEnumerable<AutoCompleteOption> ConstantOptions
        {
            get
            {
                // Constants are gathered from custom and not-loaded app modules, across all app
                // store modules. TextToMatch carries the @ prefix that expressions use for
                // constants.
                return context.GetProject().GetModules(ModuleTypeFilter.CustomApp | ModuleTypeFilter.NotLoadedApp, AppStoreModuleFilter.All).SelectMany((IModule m) => m.GetDocuments<IConstant>()).Select(constant => new AutoCompleteOption()
                {
                    TextToMatch = $"@{constant.Identifier}",
                    ReturnType = constant.DataType,
                    OptionType = AutoCompleteOptionType.Constant
                });
            }
        }

        private IEnumerable<AutoCompleteOption> FunctionOptions
        {
            get
            {
                // Each function entry is keyed by its name and may expand into several options.
                return context.Functions.SelectMany(CreateFunctionOptions);
            }
        }

        private IEnumerable<AutoCompleteOption> CreateFunctionOptions(KeyValuePair<string, IFunctionDefinition<Expr>> keyValuePair)
        {
            // Option off, or a function without signatures: exactly one option is produced, with
            // no insert text, parameter types or return type. Otherwise one option is produced per
            // signature, and the yield break stops the plain option from also being added.
            if (includeFunctionOverloads && keyValuePair.Value is IHasSignatures functionWithSignatures)
            {
                foreach (var signature in functionWithSignatures.Signatures)
                {
                    yield return CreateFunctionOptionWithSignature(keyValuePair, signature);
                }
                yield break;
            }
            yield return CreateFunctionOption(keyValuePair);
        }

        private static AutoCompleteOption CreateFunctionOptionWithSignature(KeyValuePair<string, IFunctionDefinition<Expr>> keyValuePair, AutoCompleteSignature signature)
        {
            // Starting from the plain option keeps the name and the prefix or infix classification
            // identical. The per-signature insert text and types are then layered on top.
            var option = CreateFunctionOption(keyValuePair);
            option.TextToInsert = GetFunctionTextToInsert(keyValuePair, signature);
            option.ParameterTypes = signature.ParameterTypes;
            option.ReturnType = signature.ReturnType;
            return option;
        }

        private static AutoCompleteOption CreateFunctionOption(KeyValuePair<string, IFunctionDefinition<Expr>> keyValuePair)
        {
            return new AutoCompleteOption()
            {
                TextToMatch = keyValuePair.Key,
                OptionType = IsPrefixFunction(keyValuePair.Key) ? AutoCompleteOptionType.PrefixFunction : AutoCompleteOptionType.InfixFunction
            };
        }

        private static string GetFunctionTextToInsert(KeyValuePair<string, IFunctionDefinition<Expr>> keyValuePair, AutoCompleteSignature signature)
        {
            var isInfixFunction = !IsPrefixFunction(keyValuePair.Key);
            var hasSignatureParameters = signature.ParameterTypes.Any();

            // A prefix function gets an opening parenthesis, and the parenthesis is closed right
            // away only when the signature takes no parameters. For example, key "f" with one
            // parameter inserts "f(", and with none it inserts "f()". An infix key is inserted as
            // is.
            if (!isInfixFunction)
            {
                var closingBrace = hasSignatureParameters ? "" : ")";
                return $"{keyValuePair.Key}(" + closingBrace;
            }

            return keyValuePair.Key;
        }

        private static bool IsPrefixFunction(string textToInsert)
        {
            // Only the first character decides: an ASCII letter means prefix, anything else means
            // infix. An empty key yields the default char '\0' and so counts as infix.
            var firstChar = textToInsert.FirstOrDefault();
            return (firstChar >= 'a' && firstChar <= 'z') || (firstChar >= 'A' && firstChar <= 'Z');
        }

        private IEnumerable<AutoCompleteOption> VariableOptions
        {
            get
            {
                // Both TextToMatch and TextToInsert are the variable name with a "$" prefix.
                var variables = MicroflowExpressionContextUtil.GetVariables(context);
                return variables.Select(variable => new AutoCompleteOption()
                {
                    TextToMatch = "$" + variable.Name,
                    TextToInsert = "$" + variable.Name,
                    ReturnType = variable.DataType,
                    OptionType = AutoCompleteOptionType.Variable
                });
            }
        }

        private IEnumerable<AutoCompleteOption> EnumerationOptions(string completionText)
        {
            if (IsEnumValue(completionText))
            {
                return EnumerationValueOptions(completionText);
            }

            return EnumOptions;
        }

        private static bool IsEnumValue(string completionText)
        {
            // True only when the text contains at least two dots. "Mod.Enum.V" has dots at 3 and
            // 8, so it is true. "Mod.Enum" has one dot, so first equals last and it is false. No
            // dot gives -1 for both, which is also false. The text must not be null.
            return completionText.IndexOf('.') != completionText.LastIndexOf('.');
        }

        private IEnumerable<AutoCompleteOption> EnumerationValueOptions(string completionText)
        {
            // Everything before the last dot is taken as the qualified enumeration name, so
            // "Mod.Enum.V" becomes "Mod.Enum".
            var enumerationName = completionText.Substring(0, completionText.LastIndexOf('.'));
            var enumerationId = NamedDocumentIdentifier<EnumerationIdentifier, IEnumeration>.FromString(enumerationName);
            var enumeration = enumerationId.Resolve(context);
            // A name that does not resolve yields an empty sequence instead of null.
            return (enumeration?.Values ?? Enumerable.Empty<IEnumerationValue>())
                .Select(enumValue => new AutoCompleteOption()
                {
                    TextToMatch = enumerationName + "." + enumValue.Name,
                    ReturnType = DataType.FromEnumeration(enumeration),
                    OptionType = AutoCompleteOptionType.EnumValue
                });
        }

        private IEnumerable<AutoCompleteOption> EnumOptions
        {
            get
            {
                // Enumerations come from the same module filters as constants but in the project's
                // module order. TextToMatch is "Module.Name", and the return type is built from
                // that same pair.
                return context.GetProject().GetOrderedModules(ModuleTypeFilter.CustomApp | ModuleTypeFilter.NotLoadedApp, AppStoreModuleFilter.All)
                    .SelectMany(m => m.GetDocuments<Enumeration>())
                    .Select(enumeration => new AutoCompleteOption()
                    {
                        TextToMatch = enumeration.GetModule().Name + "." + enumeration.Name,
                        ReturnType = DataType.FromEnumerationId(new EnumerationIdentifier(new ModuleIdentifier(enumeration.GetModule().Name), enumeration.Name)),
                        OptionType = AutoCompleteOptionType.Enum
                    });
            }
        }

        private static IEnumerable<AutoCompleteOption> RuntimeTokenOptions
        {
            get
            {
                // The current-user token is typed as an object of the System.User entity. The
                // current date-time token and every begin/end token are typed as DateTime.
                var currentUserToken = CreateRuntimeTokenOption(RuntimeTokens.CURRENT_USER_TOKEN, DataType.Object(EntityIdentifier.FromString("System.User")));
                var currentDateTimeToken = CreateRuntimeTokenOption(RuntimeTokens.CURRENT_DATE_TIME_TOKEN, DataType.DateTime);
                var beginEndTokenOptions = RuntimeTokens.GetBeginEndTokens().Select(token => CreateRuntimeTokenOption(token, DataType.DateTime));

                return new AutoCompleteOption[] { currentUserToken, currentDateTimeToken }.Concat(beginEndTokenOptions);
            }
        }

        private static AutoCompleteOption CreateRuntimeTokenOption(string token, DataType returnType)
        {
            // The matched text is the token wrapped by ToTokenExpression, so all runtime tokens
            // share one expression syntax.
            return new AutoCompleteOption
            {
                TextToMatch = RuntimeTokens.ToTokenExpression(token),
                ReturnType = returnType,
                OptionType = AutoCompleteOptionType.RuntimeToken
            };
        }
    }
}
