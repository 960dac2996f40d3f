/*
 * Models an OQL path such as a column, a column alias, a table alias with a member, or a chain
 * like Module.Entity/Module.Association/Module.Entity/Attribute. The path is held as tokens whose
 * even indices are names and whose odd indices are '.' or '/' separators. PostProcess resolves
 * these tokens against an OqlScope and the model. It builds a linked chain of OqlPathStep objects
 * in Path, updates Position for auto-completion, and records a failure as a message in
 * resolveError. ResolveEntityMember and ResolveAssociationMember call each other, and each
 * consumes four tokens per hop. CheckForErrors reads those results and checks the entities,
 * associations and final attribute on the built path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Antlr4.Runtime;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Oql.AutoCompletion;
using static Zenranix.Modeler.Parsers.AntlrToken;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.Oql.Ast;

/// <summary>
/// Represents an OQL identifier (column path) with the ability to check for errors.
/// </summary>
public class PathIdentifier : OqlAstNode {
    /// <summary>
    /// Lexer type of a quoted identifier, compared with a token's Type in RenameIdentifier.
    /// </summary>
    private const int QuotedIdentifierTokenType = Zenranix.Modeler.Parsers.OQLGrammarLexer.QUOTED_IDENTIFIER;

    /// <summary>
    /// Words that ValidName wraps in double quotes when they appear as a path part; the candidate
    /// is upper-cased before lookup, so every entry must be upper case to match.
    /// </summary>
    private static readonly string[] oqlKeywords = {
        "SELECT", "DISTINCT", "FROM", "JOIN", "WHERE", "GROUP", "BY", "HAVING", "UNION", "ALL",
        "AS", "ON", "NOT", "INNER", "OUTER", "LEFT", "RIGHT", "FULL", "ORDER", "ASC", "DESC", "LIMIT", "OFFSET",
        "LIKE", "IN", "IS", "EXISTS", "CASE", "WHEN", "THEN", "ELSE", "END", "AND", "OR", "NULL", "SUM", "COUNT", "AVG", "MIN", "MAX",
        "CAST", "COALESCE", "DATEDIFF", "DATEPART", "ROUND", "RANGEBEGIN", "RANGEEND", "BOOLEAN", "DATETIME", "FLOAT", "INTEGER", "LONG", "STRING",
        "YEAR", "QUARTER", "MONTH", "DAYOFYEAR", "DAY", "WEEK", "WEEKDAY", "HOUR", "MINUTE", "SECOND", "MILLISECOND"
    };
    /// <summary>
    /// Message from the latest PostProcess run, cleared at its start and reported by
    /// CheckForErrors; null means resolution raised no error.
    /// </summary>
    private string resolveError;

    private static bool IsOqlKeyword(string name) {
        return Array.IndexOf(oqlKeywords, name.ToUpperInvariant()) >= 0;
    }


    /// <summary>
    /// Splits on '.', quotes each part that is an OQL keyword and rejoins with '.'; for example
    /// 'Sales.Order' yields Sales."Order" because ORDER is a keyword, while 'Sales.Customer' is
    /// returned unchanged. Empty parts, as in 'A..B', stay empty.
    /// </summary>
    public static string ValidName(string name) {
        var sb = new StringBuilder();
        var nameParts = name.Split('.');
        for (var i = 0; i < nameParts.Length; i++) {
            if (IsOqlKeyword(nameParts[i])) {
                sb.Append('\"').Append(nameParts[i]).Append('\"');
            } else {
                sb.Append(nameParts[i]);
            }
            if (i < nameParts.Length - 1) {
                sb.Append('.');
            }
        }
        return sb.ToString();
    }

    /// <summary>
    /// A quoted-identifier token from the Antlr wrapper takes newName as given; any other token
    /// gets ValidName's keyword quoting, so renaming to 'Order' writes "Order".
    /// </summary>
    public static void RenameIdentifier(ITextToken token, string newName) {
        if (token is Antlr4TokenWrapper  && token.Type == QuotedIdentifierTokenType) {
            token.Text = newName; // already a quoted_identifier
        } else {
            token.Text  = ValidName(newName);
        }
    }

    /// <summary>
    /// Tokens alternate name and separator; the list is stored as given, so later edits to it are
    /// seen by this node.
    /// </summary>
    internal PathIdentifier(List<ITextToken> tokens) {
        Tokens = tokens;
    }

    internal PathIdentifier(params ITextToken[] tokens) : this(tokens.ToList()) { }

    internal List<ITextToken> Tokens { get; }
    /// <summary>
    /// True when the last token is '*', as in o.*; needs at least one token.
    /// </summary>
    internal bool Asterisk => Tokens[^1].Text == "*";
    internal OqlScope DefiningScope { get; private set; }
    internal OqlPathStep Path { get; private set; }
    /// <summary>
    /// Concatenates token texts with nothing in between, so tokens A, ., B give "A.B".
    /// </summary>
    internal string Text {
        get {
            var sb = new StringBuilder();
            foreach (var part in Tokens) {
                sb.Append(part.Text);
            }
            return sb.ToString();
        }
    }
    /// <summary>
    /// Falls back to Unknown with no attribute type when PostProcess has not run or built no first
    /// step.
    /// </summary>
    internal (DataType, IAttributeType) GetDataTypeAndAttributeType(IHasContext context) => Path?.GetDataTypeAndAttributeType(context) ?? (DataType.Unknown, null);
    /// <summary>
    /// PostProcess overwrites this as resolution advances, so it describes the furthest part of the
    /// path reached, even when that part is incomplete.
    /// </summary>
    public AutoCompletionPosition Position { get; private set; }

    /// <summary>
    /// Ignores any spaces and line wraps between the tokens, so that A.B works if the tokens of the expression are A, ., and B.
    /// Acts as if keywords and identifiers cannot be distinguished, so that A.b works if the tokens of the pathIdentifier are A, .,
    /// and "b", and vice versa.
    /// </summary>
    /// <param name="obj">The object to compare to.</param>
    /// <returns>True if the object is a PathIdentifier that is semantically identical to this.</returns>
    public override bool Equals(object obj) {
        if (!(obj is PathIdentifier pathIdentifier) || Tokens.Count != pathIdentifier.Tokens.Count) {
            return false;
        }
        // Steps by two so only name tokens at even indices are compared; separators at odd indices
        // are not.
        for (var i = 0; i < Tokens.Count; i += 2) {
            var myToken = GetTokenText(Tokens[i]);
            var otherToken = GetTokenText(pathIdentifier.Tokens[i]);
            // Any letter case of ID on both sides counts as a match.
            if (myToken.ToUpperInvariant() == "ID" && otherToken.ToUpperInvariant() == "ID") {
                continue; // Hack to make table refs like "o/Asset.ID" and "o." semantically identical.
            }
            // Other names must match exactly, including case.
            if (myToken != otherToken) {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// XOR of the hashes of the same even-index name tokens that Equals compares; NameHash folds
    /// every casing of ID to one value so paths Equals treats as equal hash alike. Needs at least
    /// one token.
    /// </summary>
    public override int GetHashCode() {
        var hashCode = NameHash(GetTokenText(Tokens[0]));
        for (var i = 2; i < Tokens.Count; i += 2) {
            hashCode ^= NameHash(GetTokenText(Tokens[i]));
        }
        return hashCode;
    }

    private static int NameHash(string text) {
        return (text.ToUpperInvariant() == "ID" ? "ID" : text).GetHashCode();
    }

    /// <summary>
    /// Leaf node: resolution results live in Path, not in child AST nodes.
    /// </summary>
    internal override List<OqlAstNode> GetChildren() {
        return new List<OqlAstNode>();
    }

    /// <summary>
    /// Post processes a PathIdentifier, creating the actual path corresponding to the path identifier.
    /// </summary>
    /// <param name="context">The context</param>
    /// <param name="scope">The scope in which to find the table, column, etc.</param>
    public void PostProcess(OqlQueryContext context, OqlScope scope) {
        // Clearing earlier results lets PostProcess run again, for example with a different scope.
        Path = null;
        DefiningScope = null;
        resolveError = null;
        Position = null;
        var token1Text = GetTokenText(Tokens[0]);
        // '*' alone selects every column and the remaining tokens are not examined.
        if (token1Text == "*") {
            Path = new AllColumnsStep();
            return;
        }
        // Ambiguity is checked before definition, so a name defined more than once never resolves.
        if (scope.IsAmbiguous(token1Text)) {
            resolveError = "Ambiguous name '" + token1Text + "'.";
            return;
        }
        if (scope.IsDefined(token1Text)) {
            var result = scope.Resolve(token1Text);
            DefiningScope = scope.GetDefiningScope(token1Text);

            switch (result) {
                case OqlColumn oqlColumn:
                    // Path is still set to the column when more parts follow; only the error marks
                    // the extra parts.
                    Path = oqlColumn.CreateStep(Tokens[0]);
                    if (Tokens.Count > 1) {
                        resolveError = "A column name cannot be followed by more path parts.";
                    }

                    break;
                case SelectColumn selectColumn:
                    Path = new ColumnAliasStep(selectColumn);
                    if (Tokens.Count > 1) {
                        resolveError = "A column alias cannot be followed by more path parts.";
                    }

                    break;
                case FromElement fromElement: {
                    // A table alias supports completion of its members even when nothing follows
                    // it yet.
                    Path = new TableAliasStep(fromElement);
                    Position = new TableMemberPosition(fromElement);

                    if (Tokens.Count > 1) {
                        // For an entity-backed table, members follow the same syntax as after an
                        // entity, so resolution continues at token 1, the separator after the
                        // alias. An entity that does not resolve leaves just the alias step,
                        // without an error.
                        if (fromElement is Table table) {
                            // This path is inside the resource and starts with the table name, so it references one of its attributes
                            var entity = IdentifierUtil.Resolve<IEntity>(table.EntityId, context);
                            if (entity != null) {
                                ResolveEntityMember(context, entity, Path, 1);
                            }
                        } else {
                            // Other from elements expose their columns through GetColumns; a path
                            // that stops at the separator, as in 'x.', fails here.
                            if (!CheckTokensAt(1)) {
                                break;
                            }
                            // Not inside a resource
                            var columnName = GetTokenText(Tokens[2]);
                            if (columnName == "*") {
                                Path.NextStep = new AllColumnsStep();
                            } else {
                                // Exact, case-sensitive match; zero matches and several matches
                                // are both reported as unresolvable.
                                var columns = fromElement.GetColumns(context).Where(c => c.Name == columnName).ToList();
                                if (columns.Count != 1) {
                                    resolveError = "Cannot resolve column '" + columnName + "' in table '" + token1Text + "'.";
                                } else {
                                    Path.NextStep = columns[0].CreateStep(Tokens[2]);
                                }
                            }
                        }
                    }

                    break;
                }
            }
        } else {
            // Not in scope, so the first token must name a module, as in Sales.Order.
            ModuleIdentifier moduleIdentifier;
            try {
                 moduleIdentifier = ModuleIdentifier.FromString(token1Text);
            } catch (FormatException e) when (e.Message.Contains($"The text '{token1Text}' is not a valid ModuleIdentifier.")) {
                resolveError = e.Message;
                return;
            }

            var module = IdentifierUtil.Resolve<IModule>(moduleIdentifier, context);
            if (module == null) {
                resolveError = "Cannot resolve path part '" + token1Text + "'.";
            } else if (Tokens.Count == 1) {
                resolveError = "A module name must be followed by a '.' and then either an entity name or an association name.";
            } else if (Tokens[1].Text != ".") {
                resolveError = "A module name must be followed by a '.'.";
            } else {
                // Set before the end check so that an incomplete 'Sales.' still carries a
                // position.
                Position = new ScopeModulePosition(scope, module.Name);
                if (!CheckTokensAt(1)) {
                    return;
                }
                // A module name followed by a "." and an identifier: this is a qualified entity or association name
                var objectName = GetTokenText(Tokens[2]);
                // Tokens Sales . Order give 'Sales.Order', which is looked up in the scope as a
                // qualified name before falling back to the model.
                var otherInfo = token1Text + "." + objectName;
                if (scope.IsAmbiguous(otherInfo)) {
                    resolveError = "Ambiguous name '" + otherInfo + "'.";
                } else if (scope.IsDefined(otherInfo)) {
                    var resolution = scope.Resolve(otherInfo);
                    // Support possibility that the "other element" is actually a view or persistent entity resource we can look up directly.
                    if (resolution is Table { EntityId: { } } table) {
                        var entity = IdentifierUtil.Resolve<IEntity>(table.EntityId, context);
                        var step = new EntityStep(Tokens[0], Tokens[2], entity, true);
                        Path = step;
                        ResolveEntityMember(context, entity, step, 3);
                    } else if (resolution is AssociationTable associationTable) {
                        var step = new AssociationStep(Tokens[0], Tokens[2], associationTable.Entity, associationTable.Association);
                        Path = step;
                        ResolveAssociationMember(context, associationTable.Entity, associationTable.Association, step, 3);
                    }
                } else {
                    // Resolve the qualified entity name
                    try {
                        // The model fallback treats an entity without an Identifier the same as
                        // one that does not resolve.
                        var entity = IdentifierUtil.Resolve<IEntity>(EntityIdentifier.FromString(otherInfo), context);
                        if (entity != null && entity.Identifier != null) {
                            var step = new EntityStep(Tokens[0], Tokens[2], entity, false);
                            Path = step;
                            ResolveEntityMember(context, entity, step, 3);
                        } else {
                            resolveError = "Cannot resolve object name '" + otherInfo + "'.";
                        }
                    }
                    catch (FormatException e) when (e.Message.Contains($"The text '{otherInfo}' is not a valid EntityIdentifier.")) {
                        // As with the module name, only this specific parse failure is captured.
                        resolveError = e.Message;
                        return;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Fails when the separator at tokenIndex is the last token; for tokens Sales . (count 2) and
    /// index 1, the count equals index + 1.
    /// </summary>
    private bool CheckTokensAt(int tokenIndex) {
        if (Tokens.Count == tokenIndex + 1) {
            resolveError = "A path cannot end in a '.' or a '/'.";
            return false;
        }
        return true;
    }

    /// <summary>
    /// Resolves what follows an entity from tokenIndex, the separator after its name: either a
    /// single final attribute, or '/' Module '.' Association, which hands over to
    /// ResolveAssociationMember at tokenIndex + 4. For Sales.Order/Name, tokenIndex is 3 and the
    /// count is 5, so the attribute branch reads Name at index 4.
    /// </summary>
    private void ResolveEntityMember(OqlQueryContext context, IEntity entity, OqlPathStep currentStep, int tokenIndex) {
        // Nothing follows, so the path ends at the entity.
        if (Tokens.Count == tokenIndex) {
            return;
        }
        // Records whether the separator is '/'; the attribute branch below accepts either
        // separator.
        Position = new EntityMemberPosition(entity, Tokens[tokenIndex].Text == "/");
        if (!CheckTokensAt(tokenIndex)) {
            return;
        }
        if (Tokens.Count == tokenIndex + 2) {
            var attributeName = GetTokenText(Tokens[tokenIndex + 1]);
            if (attributeName == "*") {
                currentStep.NextStep = new AllColumnsStep();
            } else if (attributeName.ToUpperInvariant() == "ID") {
                currentStep.NextStep = new IdStep(entity.Identifier);
            } else {
                // Exact-name match over GetAttributes(true, true, true); a missing or repeated
                // name is an error and leaves NextStep unset.
                var attributes = entity.GetAttributes(true, true, true).FindAll(attr => attr.Name == attributeName);
                if (attributes.Count != 1) {
                    resolveError = $"Cannot resolve attribute '{attributeName}' in {Description.TypeAndName(entity)}.";
                    return;
                }
                currentStep.NextStep = new AttributeStep(Tokens[tokenIndex + 1], attributes[0]);
            }
        } else {
            // the next part is "/" module_name "." association_name
            if (Tokens[tokenIndex].Text != "/") {
                resolveError = "An association name must be prefixed by a '/'.";
                return;
            }
            if (Tokens[tokenIndex + 2].Text != ".") {
                resolveError = "An association name must be separated by a '.'.";
                return;
            }
            Position = new EntityMemberModulePosition(entity, GetTokenText(Tokens[tokenIndex + 1]));
            if (!CheckTokensAt(tokenIndex + 2)) {
                return;
            }
            // Tokens Sales and Order_Customer at tokenIndex + 1 and + 3 form
            // 'Sales.Order_Customer', which is resolved with the entity passed as extra context.
            var qualifiedName = GetTokenText(Tokens[tokenIndex + 1]) + "." + GetTokenText(Tokens[tokenIndex + 3]);
            var association = IdentifierUtil.ResolveSystemAware(AssociationIdentifier.FromString(qualifiedName), context, entity);
            if (association == null) {
                resolveError = $"Cannot resolve association '{qualifiedName}' in {Description.TypeAndName(entity)}.";
                return;
            }
            var assocStep = new AssociationStep(Tokens[tokenIndex + 1], Tokens[tokenIndex + 3], entity, association);
            currentStep.NextStep = assocStep;
            // The tokens after the association name start at tokenIndex + 4.
            ResolveAssociationMember(context, entity, association, assocStep, tokenIndex + 4);
        }
    }

    /// <summary>
    /// Resolves '/' Module '.' Entity after an association, checks that the entity is reachable,
    /// and continues with that entity's members at tokenIndex + 4. Paths can therefore alternate
    /// entity and association hops to any depth.
    /// </summary>
    private void ResolveAssociationMember(OqlQueryContext context, IEntity contextObject, IAssociation assoc, AssociationStep assocStep, int tokenIndex) {
        if (Tokens.Count == tokenIndex) {
            return;
        }
        if (Tokens[tokenIndex].Text != "/") {
            resolveError = "An entity name must be prefixed by a '/'.";
            return;
        }
        // Set before the length checks so that a trailing '/' still yields a completion position.
        Position = new AssociationMemberPosition(contextObject, assoc);
        if (Tokens.Count > tokenIndex + 2) {
            if (Tokens[tokenIndex + 2].Text != ".") {
                resolveError = "An entity name must be separated by a '.'.";
                return;
            }
            Position = new AssociationMemberModulePosition(contextObject, assoc, GetTokenText(Tokens[tokenIndex + 1]));
        }
        // Fewer than four tokens from tokenIndex, such as a lone '/', '/Sales' or '/Sales.',
        // cannot name an entity.
        if (Tokens.Count < tokenIndex + 4) {
            resolveError = "An association name can only be followed by an entity name.";
            return;
        }
        var qualifiedEntityName = GetTokenText(Tokens[tokenIndex + 1]) + "." + GetTokenText(Tokens[tokenIndex + 3]);
        var entity = IdentifierUtil.Resolve<IEntity>(EntityIdentifier.FromString(qualifiedEntityName), context);
        if (entity == null) {
            resolveError = "Cannot resolve entity '" + qualifiedEntityName + "'.";
        } else {
            // The target must be the association's other side relative to contextObject, or a
            // specialization of it.
            if (!entity.IsSpecializationOf(assoc.OtherSide(contextObject))) {
                resolveError = $"Cannot reach {Description.TypeAndName(entity)} from {Description.TypeAndName(contextObject)} using {Description.TypeAndName(assoc)}.";
                return;
            }
            var entityStep = new EntityStep(Tokens[tokenIndex + 1], Tokens[tokenIndex + 3], entity, false);
            assocStep.NextStep = entityStep;
            ResolveEntityMember(context, entity, entityStep, tokenIndex + 4);
        }
    }


    /// <summary>
    /// Adds the model identifiers referenced along Path; adds nothing when no path was built.
    /// </summary>
    internal void CollectIdentifiers(List<Identifier> identifiers) {
        Path?.CollectIdentifiers(identifiers);
    }

    /// <summary>
    /// Reads what PostProcess stored, so it must run after it.
    /// </summary>
    internal void CheckForErrors(OqlQueryContext context, ErrorCollection errors, bool inFromClause) {
        if (resolveError != null) {
            // Not localized, because resolveError holds English text built during resolution.
            errors.LegacyAddError(Localizations.NotI18n(resolveError), Range);
        }
        // A bare Module.Entity in a FROM clause names the table being defined and is exempt.
        // Elsewhere, or when the path continues past the entity, the entity must have been found
        // in scope.
        if (Path is EntityStep entityStep && (!inFromClause || Path != Path.LastStep)) {
            if (!entityStep.WasFoundInScope) {
                errors.LegacyAddError(Localizations.I18n("Undefined table '{0}'.", entityStep.EntityId), Range);
            }
        }
        // Only the final step is checked; an attribute OQL cannot query is described as calculated
        // or by its type.
        if (Path?.LastStep is AttributeStep attributeStep) {
            var attr = IdentifierUtil.Resolve<IAttr>(attributeStep.AttributeId, context);
            if (attr != null && !attr.Capabilities.CanBeUsedInOql) {
                string attrInfo = attr.IsCalculated ? "calculated" : "of type '" + Description.Type(attr.Type) + "'";
                errors.AddError(ProblemDescriptions.CE6782__OQL_UNSUPPORTED_ATTRIBUTE(Description.TypeAndName(attr, false, true), attrInfo), Range);
            }
        }
        var identifiers = new List<Identifier>();
        CollectIdentifiers(identifiers);
        // Distinct, so an identifier repeated along the path is checked once; an identifier that
        // does not resolve counts as usable here.
        foreach (var identifier in identifiers.Distinct()) {
            switch (identifier) {
                case EntityIdentifier entityIdentifier: {
                    var result = IdentifierUtil.Resolve<IEntity>(entityIdentifier, context)?.Capabilities.CanBeUsedInOql ?? Result.Success();
                    if (result.Failed) {
                        errors.LegacyAddError(Localizations.I18n("Entity '{0}' cannot be used in OQL", entityIdentifier).Concat(result.ErrorMessage), Range);
                    }

                    // A view entity's own query may not refer to that same view entity.
                    if (context.ViewEntity && entityIdentifier == context.ViewEntityId) {
                        errors.AddError(ProblemDescriptions.CE6781__OQL_VIEW_ENTITY_SELF_REFERENCING, Range);
                    }

                    break;
                }
                case AssociationIdentifier associationIdentifier: {
                    var result = IdentifierUtil.Resolve<IAssociation>(associationIdentifier, context)?.Capabilities.CanBeUsedInOql ?? Result.Success();
                    if (result.Failed) {
                        errors.LegacyAddError(Localizations.I18n("Association '{0}' cannot be used in OQL", associationIdentifier).Concat(result.ErrorMessage), Range);
                    }

                    break;
                }
            }
        }
    }
}
