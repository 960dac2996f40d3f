/*
 * Resolves an OQL path, such as a column, alias, table alias, entity, attribute or association
 * chain, into a linked chain of OqlPathStep objects, or records why it could not. Names sit at
 * even token indexes and '.' or '/' separators at odd ones. PostProcess walks these tokens against
 * an OqlScope and the model, descending through ResolveMetaObjectMember and
 * ResolveAssociationMember, which call each other once per association hop. Path, DefiningScope,
 * Position, GetPathType, CollectIdentifiers and CheckForErrors read the fields PostProcess sets,
 * so it must run first. A resolution failure is only stored, and CheckForErrors is what reports
 * it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Antlr.Runtime;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DataStorage.Oql.AutoCompletion;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.DataStorage.Oql.Ast
{
	public class PathIdentifier : OqlAstNode
	{
        /// <summary>
        /// Name tokens sit at even indexes and '.' or '/' separator tokens at odd ones. The
        /// constructor seeds the list with one token, so it is never empty unless changed through
        /// Tokens.
        /// </summary>
        private readonly List<IToken> tokens;

        // These are calculated in PostProcess:
        private OqlScope definingScope;
        /// <summary>
        /// Head of the resolved step chain. It is null when the first part could not be resolved;
        /// GetPathType then gives Unknown and CollectIdentifiers adds nothing.
        /// </summary>
        private OqlPathStep path;
        /// <summary>
        /// Message that CheckForErrors reports. It can be set while path still holds a partly built
        /// chain, such as a column step followed by extra parts.
        /// </summary>
        private string resolveError;
        /// <summary>
        /// Auto-completion context. Each deeper resolution level overwrites it, so it ends as the
        /// deepest point the walk reached, even when an error stopped the walk there.
        /// </summary>
        private AutoCompletionPosition position;

        /// <summary>
        /// Names that ValidName wraps in double quotes. Matching upper-cases the input first, so
        /// every entry here must be upper-case.
        /// </summary>
        private static readonly string[] oqlKeywords =
        {
            "SELECT", "DISTINCT", "FROM", "JOIN", "WHERE", "GROUP", "BY", "HAVING",
            "UNION", "ALL", "AS", "ON", "NOT", "INNER", "OUTER", "LEFT", "RIGHT", "FULL",
            "ORDER", "ASC", "DESC", "LIMIT", "OFFSET",
            "LIKE", "IN", "IS", "EXISTS", "CASE", "WHEN", "THEN", "ELSE", "END", "AND", "OR", "NULL",
            "SUM", "COUNT", "AVG", "MIN", "MAX", "CAST", "COALESCE", "DATEDIFF", 
			"DATEPART", "ROUND", "RANGEBEGIN", "RANGEEND", 
            "BOOLEAN", "DATETIME", "FLOAT", "INTEGER", "LONG", "STRING",
            "YEAR", "QUARTER", "MONTH", "DAYOFYEAR", "DAY", "WEEK", "WEEKDAY", 
            "HOUR", "MINUTE", "SECOND", "MILLISECOND",
        };

        /// <summary>
        /// Case-insensitive linear search; for example "order" becomes "ORDER" and matches.
        /// </summary>
        private static bool IsOqlKeyword(string name)
        {
            string nameUpper = name.ToUpperInvariant();
            return Array.IndexOf(oqlKeywords, nameUpper) >= 0;
        }

        /// <summary>
        /// Splits on '.', quotes each part that is a keyword and rejoins the parts with dots. For
        /// example "Shop.Order" gives Shop."Order", while "Shop.Customer" is unchanged. Only '.'
        /// splits, so a '/' stays inside its part.
        /// </summary>
        internal static string ValidName(string name)
        {
            StringBuilder sb = new StringBuilder();
            string[] parts = name.Split(new char[] { '.' });
            for (int i = 0; i < parts.Length; i++)
            {
                if (IsOqlKeyword(parts[i]))
                {
                    sb.Append("\"").Append(parts[i]).Append("\"");
                }
                else
                {
                    sb.Append(parts[i]);
                }
                if (i < parts.Length - 1)
                {
                    sb.Append(".");
                }
            }
            return sb.ToString();
        }

		internal PathIdentifier(IToken token)
		{
            tokens = ListUtil.New(token);
            path = null;
            resolveError = null;
            position = null;
		}

        internal List<IToken> Tokens
        {
            get
            {
                return tokens;
            }
        }

        /// <summary>
        /// True when the last token is "*", as in o.* or a bare *.
        /// </summary>
        internal bool Asterisk
        {
            get
            {
                return tokens[tokens.Count - 1].Text == "*";
            }
        }

        internal OqlScope DefiningScope
        {
            get
            {
                return definingScope;
            }
        }

        internal OqlPathStep Path
        {
            get
            {
                return path;
            }
        }

        /// <summary>
        /// Joins the raw token texts, separators included, with no spaces; tokens [Shop, ., Order]
        /// give "Shop.Order".
        /// </summary>
        internal string Text
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                foreach (IToken token in this.tokens)
                {
                    sb.Append(token.Text);
                }
                return sb.ToString();
            }
        }

		/// <summary>
		/// Delegates to the head step. It gives Unknown before PostProcess or when the first part
		/// failed to resolve.
		/// </summary>
		internal DataType GetPathType(IHasContext context)
		{
		    if (path != null)
		    {
		        return path.GetStepType(context);
		    }
			return DataType.Unknown;
		}

        internal AutoCompletionPosition Position
        {
            get
            {
                return position;
            }
        }

        /// <summary>
        /// Compares only even-index tokens, the names, and skips the separators, so equal-length
        /// paths with different separators count as equal. Two names that both read "ID" in any
        /// letter case match each other; all other names must have equal text.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is PathIdentifier)
            {
                PathIdentifier pi = (PathIdentifier)obj;
                if (tokens.Count == pi.tokens.Count) {
                    for (int i = 0; i < tokens.Count; i += 2)
                    {
                        string text = GetTokenText(tokens[i]);
                        string piText = GetTokenText(pi.tokens[i]);
                        if (!(text.ToUpperInvariant() == "ID" && piText.ToUpperInvariant() == "ID"))
                        {
                            if (text != piText)
                            {
                                return false;
                            }
                        }
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// XORs the hashes of the same even-index name tokens that Equals compares.
        /// </summary>
        public override int GetHashCode()
        {
            int hash = GetTokenText(tokens[0]).GetHashCode();
            for (int i = 2; i < tokens.Count; i += 2)
            {
                hash ^= GetTokenText(tokens[i]).GetHashCode();
            }
            return hash;
        }

        /// <summary>
        /// Clears every result first, so it can run again on the same node. The first token picks
        /// the branch. "*" makes an AllColumnsStep and an ambiguous name fails. A name defined in
        /// scope resolves to a column, a select alias or a FROM element. Anything else is tried as
        /// a module name followed by an entity or association.
        /// </summary>
        internal void PostProcess(OqlQueryContext context, OqlScope scope)
        {
            path = null;
            definingScope = null;
            resolveError = null;
            position = null;

            string pathPart0 = GetTokenText(tokens[0]);
            if (pathPart0 == "*")
            {
                path = new AllColumnsStep();
            }
            else if (scope.IsAmbiguous(pathPart0))
            {
                resolveError = string.Format("Ambiguous name '{0}'.", pathPart0);
            }
            else if (scope.IsDefined(pathPart0))
            {
                object resolvedPathPart0 = scope.Resolve(pathPart0);
                // Remembers which enclosing scope supplied the name; this is exposed through
                // DefiningScope.
                definingScope = scope.GetDefiningScope(pathPart0);
                if (resolvedPathPart0 is OqlColumn)
                {
                    path = ((OqlColumn)resolvedPathPart0).CreateStep(tokens[0]);
                    // A plain column is a leaf. Extra parts keep its step in path but record an
                    // error, and the select-alias branch below does the same.
                    if (tokens.Count > 1)
                    {
                        resolveError = "A column name cannot be followed by more path parts.";
                    }
                }
                else if (resolvedPathPart0 is SelectColumn)
                {
                    path = new ColumnAliasStep((SelectColumn)resolvedPathPart0);
                    if (tokens.Count > 1)
                    {
                        resolveError = "A column alias cannot be followed by more path parts.";
                    }
                }
                else if (resolvedPathPart0 is FromElement)
                {
                    FromElement fromElement = (FromElement)resolvedPathPart0;
                    path = new TableAliasStep(fromElement);
                    position = new TableMemberPosition(fromElement);
                    // For example, tokens [o, ., Total] with o bound to a Table look up the entity
                    // behind o and start the member walk at index 1, so Total is treated as an
                    // attribute.
                    if (tokens.Count > 1)
                    {
                        // Part 0 is an entity, next must be a column name when applied to an in-memory table, an association or an entity name.
                        if (fromElement is Table)
                        {
                            IEntity entity = ((Table)fromElement).MetaObjectId.Resolve(context);
                            // If the table's entity no longer resolves, no member step is added
                            // and no error is recorded here.
                            if (entity != null)
                            {
                                ResolveMetaObjectMember(context, entity, path, 1);
                            }
                        }
                        else
                        {
                            // Non-table elements expose only their columns, so only tokens[2] is
                            // read, as a column name or "*".
                            if (!CheckTokensAt(1))
                            {
                                return;
                            }
                            string columnName = GetTokenText(tokens[2]);
                            if (columnName == "*")
                            {
                                path.NextStep = new AllColumnsStep();
                            }
                            else
                            {
                                // The name must match exactly one column; zero or several matches
                                // both give the error.
                                List<OqlColumn> selectedColumns = fromElement.GetColumns(context).Where(c => c.Name == columnName).ToList();
                                if (selectedColumns.Count == 1)
                                {
                                    path.NextStep = selectedColumns[0].CreateStep(tokens[2]);
                                }
                                else
                                {
                                    resolveError = "Cannot resolve column '" + columnName + "' in table '" + pathPart0 + "'.";
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // The name is not in any scope, so it is tried as a module, like Shop in
                // Shop.Order.
                IModule module = IdentifierUtil.Resolve<IModule>(ModuleIdentifier.FromString(pathPart0), context);
                if (module == null)
                {
                    resolveError = "Cannot resolve path part '" + pathPart0 + "'.";
                }
                else if (tokens.Count == 1)
                {
                    resolveError = "A module name must be followed by a '.' and then either an entity name or an association name.";
                }
                else if (tokens[1].Text != ".")
                {
                    resolveError = "A module name must be followed by a '.'.";
                }
                else
                {
                    // Completion is placed inside the module even if the part after the dot then
                    // fails.
                    position = new ScopeModulePosition(scope, ((IFolder)module).Name);
                    if (!CheckTokensAt(1))
                    {
                        return;
                    }
                    string pathPart2 = GetTokenText(tokens[2]);
                    // The qualified name is checked against the scope first, so a FROM entry such
                    // as Shop.Order is reused instead of looked up in the model again.
                    string entityOrAssociation = pathPart0 + "." + pathPart2;
                    // Resolve entity or alias.
                    if (scope.IsAmbiguous(entityOrAssociation))
                    {
                        resolveError = string.Format("Ambiguous name '{0}'.", entityOrAssociation);
                    }
                    else if (scope.IsDefined(entityOrAssociation))
                    {
                        object resolvedEntityOrAssociation = scope.Resolve(entityOrAssociation);
                        if (resolvedEntityOrAssociation is Table)
                        {
                            IEntity meta = ((Table)resolvedEntityOrAssociation).MetaObjectId.Resolve(context);
                            // Passes true here, unlike the false used in the direct model lookup
                            // further down. Members then start at index 3, right after
                            // Module.Entity.
                            path = new MetaObjectStep(tokens[0], tokens[2], meta, true);
                            ResolveMetaObjectMember(context, meta, path, 3);
                        }
                        else if (resolvedEntityOrAssociation is MetaObjectAssociation)
                        {
                            MetaObjectAssociation meta = (MetaObjectAssociation)resolvedEntityOrAssociation;
                            AssociationStep assocStep;
                            path = assocStep = new AssociationStep(tokens[0], tokens[2], meta.MetaObject, meta.Association);
                            // An association found in scope continues with the entity named after
                            // it, starting at index 3.
                            ResolveAssociationMember(context, meta.MetaObject, meta.Association, assocStep, 3);
                        }
                    }
                    else
                    {
                        // Falls back to the model. The qualified name is looked up only as an
                        // entity, so an association that is not in scope cannot start a path here.
                        IEntity meta = EntityIdentifier.FromString(entityOrAssociation).Resolve(context);
                        if (meta != null)
                        {
                            MetaObjectStep metaObjStep;
                            // The step is built even when the entity is absent from the FROM
                            // clause; CheckForErrors decides whether that is an error.
                            path = metaObjStep = new MetaObjectStep(tokens[0], tokens[2], meta, false);
                            ResolveMetaObjectMember(context, meta, metaObjStep, 3);
                        }
                        else
                        {
                            resolveError = "Cannot resolve object name '" + entityOrAssociation + "'.";
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fails when tokenIndex holds the last token, which means the path ends in a separator.
        /// For example, tokens [Shop, .] with tokenIndex 1 give a count of 2, which equals 1 + 1,
        /// so the error is set.
        /// </summary>
        private bool CheckTokensAt(int tokenIndex)
        {
            if (this.tokens.Count == tokenIndex + 1)
            {
                this.resolveError = "A path cannot end in a '.' or a '/'.";
                return false;
            }
            return true;
        }

        /// <summary>
        /// Walks what follows an entity step, starting at the separator at tokenIndex. Nothing
        /// further returns quietly, and a single name is an attribute, "*" or ID. A longer tail
        /// must read / Module . Association and hands over to ResolveAssociationMember. For
        /// example, tokens [Shop, ., Order, ., Total] at index 3 have count 5, which is 3 + 2, so
        /// Total is looked up as an attribute.
        /// </summary>
        private void ResolveMetaObjectMember(OqlQueryContext context, IEntity entity, OqlPathStep currentStep, int tokenIndex)
        {
            if (tokens.Count == tokenIndex)
            {
                return;
            }
            // The flag tells completion whether a '/' was typed, after which an association is
            // expected.
            position = new MetaObjectMemberPosition(entity, tokens[tokenIndex].Text == "/");
            if (!CheckTokensAt(tokenIndex))
            {
                return;
            }
            if (tokens.Count == tokenIndex + 2)
            {
                string attributeName = GetTokenText(tokens[tokenIndex + 1]);
                if (attributeName == "*")
                {
                    currentStep.NextStep = new AllColumnsStep();
                }
                else if (attributeName.ToUpperInvariant() == "ID")
                {
                    currentStep.NextStep = new IdStep(entity.Identifier);
                }
                else
                {
                    // The name must match exactly one returned attribute, comparing text exactly;
                    // none or several give the error.
                    List<IAttr> matchingAttrs = entity.GetAttributes(true, true, true).FindAll(delegate(IAttr attr) { return attr.Name == attributeName; });
                    if (matchingAttrs.Count != 1)
                    {
                        this.resolveError = string.Format("Cannot resolve attribute '{0}' in {1}.", attributeName, Description.TypeAndName(entity));
                    }
                    else
                    {
                        currentStep.NextStep = new AttributeStep(tokens[tokenIndex + 1], matchingAttrs[0]);
                    }
                }
            }
            else
            {
                // A longer tail must have the shape / Module . Association, checked at tokenIndex
                // and at tokenIndex + 2.
                if (tokens[tokenIndex].Text != "/")
                {
                    this.resolveError = "An association name must be prefixed by a '/'.";
                }
                else if (tokens[tokenIndex + 2].Text != ".")
                {
                    this.resolveError = "An association name must be separated by a '.'.";
                }
                else
                {
                    // Completion now targets associations of the module just typed.
                    position = new MetaObjectMemberModulePosition(entity, GetTokenText(tokens[tokenIndex + 1]));
                    if (!CheckTokensAt(tokenIndex + 2))
                    {
                        return;
                    }
                    // For example, at index 3 the tokens [/, Shop, ., Order_Customer] give
                    // "Shop.Order_Customer", and the walk goes on at index 7.
                    string assocName = GetTokenText(tokens[tokenIndex + 1]) + "." + GetTokenText(tokens[tokenIndex + 3]);
                    IAssociation assoc = AssociationIdentifier.FromString(assocName).ResolveSystemAware(context, entity);
                    if (assoc == null)
                    {
                        this.resolveError = string.Format("Cannot resolve association '{0}' in {1}.", assocName, Description.TypeAndName(entity));
                    }
                    else
                    {
                        AssociationStep assocStep = new AssociationStep(tokens[tokenIndex + 1], tokens[tokenIndex + 3], entity, assoc);
                        currentStep.NextStep = assocStep;
                        ResolveAssociationMember(context, entity, assoc, assocStep, tokenIndex + 4);
                    }
                }
            }
        }

        /// <summary>
        /// Handles the optional tail after an association, which has the shape / Module . Entity.
        /// That entity must be the association's far side seen from contextObject, or a
        /// specialization of it. The walk then continues with that entity's members four tokens
        /// later. Without a tail, nothing is added and the association stays the last step.
        /// </summary>
        private void ResolveAssociationMember(OqlQueryContext context, IEntity contextObject, IAssociation assoc, AssociationStep assocStep, int tokenIndex)
        {
            if (this.tokens.Count == tokenIndex)
            {
                return;
            }
            if (tokens[tokenIndex].Text != "/")
            {
                this.resolveError = "An entity name must be prefixed by a '/'.";
                return;
            }
            position = new AssociationMemberPosition(contextObject, assoc);
            // Once a module part and its dot are present, completion narrows to entities of that
            // module.
            if (tokens.Count > tokenIndex + 2)
            {
                if (tokens[tokenIndex + 2].Text != ".")
                {
                    this.resolveError = "An entity name must be separated by a '.'.";
                    return;
                }
                position = new AssociationMemberModulePosition(contextObject, assoc, GetTokenText(tokens[tokenIndex + 1]));
            }
            // Fewer than four tokens from tokenIndex means the tail stops before the entity name,
            // as with a trailing '/' or '/Shop.'.
            if (tokens.Count < tokenIndex + 4)
            {
                this.resolveError = "An association name can only be followed by an entity name.";
            }
            else
            {
                string entityName = GetTokenText(tokens[tokenIndex + 1]) + "." + GetTokenText(tokens[tokenIndex + 3]);
                IEntity entity = EntityIdentifier.FromString(entityName).Resolve(context);
                if (entity == null)
                {
                    this.resolveError = "Cannot resolve entity '" + entityName + "'.";
                }
                else if (!entity.IsSpecializationOf(assoc.OtherSide(contextObject)))
                {
                    this.resolveError = string.Format("Cannot reach {0} from {1} using {2}.", Description.TypeAndName(entity), Description.TypeAndName(contextObject), Description.TypeAndName(assoc));
                }
                else
                {
                    MetaObjectStep metaObjStep = new MetaObjectStep(tokens[tokenIndex + 1], tokens[tokenIndex + 3], entity, false);
                    assocStep.NextStep = metaObjStep;
                    ResolveMetaObjectMember(context, entity, metaObjStep, tokenIndex + 4);
                }
            }
        }

        /// <summary>
        /// Adds the model identifiers that the step chain refers to; nothing is added before a
        /// successful PostProcess.
        /// </summary>
        internal void CollectIdentifiers(List<Identifier> identifiers)
        {
            if (path != null)
            {
                path.CollectIdentifiers(identifiers);
            }
        }

        /// <summary>
        /// Reports the stored resolution error, then checks the resolved chain. It flags a root
        /// entity step not taken from scope, a final attribute whose type OQL cannot use, and any
        /// referred entity or association that OQL rejects. Several errors can be added for one
        /// path, all at this node's Range.
        /// </summary>
        internal void CheckForErrors(IHasContext context, ErrorCollection errors, bool inFromClause)
        {
            if (resolveError != null)
            {
                errors.LegacyAddError(resolveError, Range);
            }
            MetaObjectStep metaObjStep = path as MetaObjectStep;
            if (metaObjStep != null)
            {
                // A bare entity is accepted in a FROM clause. Anywhere else, or when more steps
                // follow it, the entity step must have been found in scope.
                if (!inFromClause || path != path.LastStep)
                {
                    if (!metaObjStep.WasFoundInScope)
                    {
                        errors.LegacyAddError("Undefined table '" + metaObjStep.MetaObjectId + "'.", Range);
                    }
                }
            }
            // Only the final step is checked for an unsupported attribute type.
            AttributeStep attrStep = path?.LastStep as AttributeStep;
            if (attrStep != null)
            {
                IAttr attr = IdentifierUtil.Resolve(attrStep.AttributeId, context);
                if (attr != null && !attr.Capabilities.CanBeUsedInOql)
                {
                    errors.LegacyAddError(string.Format("{0} is of type '{1}', which is not supported in OQL queries.", Description.TypeAndName(attr, false, true),
                        Description.Type(attr.Type)), base.Range);
                }
            }

            // Mapping source identifiers to referred domain model objects.
            List<Identifier> identifiers = new List<Identifier>();
            CollectIdentifiers(identifiers);

            // Distinct drops repeats by the identifiers' own equality, so a repeated object is
            // checked once.
            foreach (var identifier in identifiers.Distinct())
            {
                if (identifier is EntityIdentifier entityIdentifier)
                {
                    // An identifier that no longer resolves yields Success, so only objects that
                    // do resolve can fail here.
                    var resolved =
                        entityIdentifier.Resolve(context)?.Capabilities.CanBeUsedInOql
                        ?? Result.Success();

                    if (resolved.Failed)
                    {
                        errors.LegacyAddError(
                            $"Entity '{entityIdentifier}' cannot be used in OQL{resolved.ErrorMessage}", Range);
                    }
                }
                else if (identifier is AssociationIdentifier associationIdentifier)
                {
                    var resolved =
                        associationIdentifier.Resolve(context)?.Capabilities.CanBeUsedInOql
                        ?? Result.Success();

                    if (resolved.Failed)
                    {
                        errors.LegacyAddError(
                            $"Association '{associationIdentifier}' cannot be used in OQL{resolved.ErrorMessage}",
                            Range);
                    }
                }
            }
        }
	}
}
