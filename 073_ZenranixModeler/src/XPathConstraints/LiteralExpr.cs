/*
 * Represents a constant in an XPath constraint: null, a 64-bit integer, a double, or a quoted text
 * token whose content may be a runtime token expression. Postprocess records whether the current
 * object is allowed. For a token naming a user role, it also creates a role identifier that
 * CollectIdentifiers then exposes. Check infers the literal's type and validates token expressions
 * against the context. Postprocess must run before Check so the current-object and role checks see
 * the state it sets.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.XPathConstraints
{
	public class LiteralExpr : Expr
	{
		/// <summary>
		/// The raw parsed value is null, Int64, Double or an ITextToken whose Text still includes
		/// its surrounding quotes; any other type checks as Unknown.
		/// </summary>
		private readonly object value;
		private bool allowCurrentObject;
		private UserRoleIdentifier userRoleId;

		internal LiteralExpr(object value)
		{
			this.value = value;
		}

		/// <summary>
		/// Precondition: value must be an ITextToken, otherwise the cast throws; TokenContent
		/// relies on this too.
		/// </summary>
		internal string GetText()
		{
			return GetTokenContent((ITextToken) this.value);
		}

		public Boolean IsToken
		{
			get
			{
				ITextToken token = this.value as ITextToken;
				return token != null && RuntimeTokens.IsTokenExpression(GetTokenContent(token));
			}
		}

		public String TokenContent
		{
			get
			{
				return RuntimeTokens.FromTokenExpression(this.GetText());
			}
		}

		/// <summary>
		/// Text tokens come back without their quotes and with doubled quote characters collapsed;
		/// other values are returned as stored.
		/// </summary>
		public Object GetValueContent()
		{
			ITextToken token = this.value as ITextToken;
			if (token != null)
			{
				return this.GetUnescapedContent(token);
			}
			return this.value;
		}

		internal override void Postprocess(IXPathConstraintContext context)
		{
			this.allowCurrentObject = context.AllowCurrentObject;
			// Cleared first so a repeated Postprocess does not keep a role from an earlier run; if
			// the role name cannot be read, it stays null and no identifier is collected.
			this.userRoleId = null;
			ITextToken token = this.value as ITextToken;
			if (token != null)
			{
				string tokenContent = GetTokenContent(token);
				if (RuntimeTokens.IsTokenExpression(tokenContent))
				{
					Result<string> result = RuntimeTokens.GetUserRoleName(tokenContent);
					if (!result.Successful)
					{
						return;
					}
					this.userRoleId = new UserRoleIdentifier(result.Value);
					// Keeps the source text in step with the identifier: whenever it changes, the
					// token is rewritten as a user-role token built from the identifier's current
					// name.
					this.userRoleId.Changed += delegate
					{
						token.Text = "'[%UserRole_" + this.userRoleId.Name + "%]'";
					};
				}
			}
		}

		internal override void CollectIdentifiers(List<Identifier> identifiers)
		{
			if (userRoleId != null)
			{
				identifiers.Add(userRoleId);
			}
		}

		internal override IEnumerable<Expr> GetChildren()
		{
			yield break;
		}

		/// <summary>
		/// Double literals type as Decimal, not Float; a null value types as Empty.
		/// </summary>
		public override DataType Check(IXPathConstraintContext context, ErrorCollection errors)
		{
			if (value == null)
			{
				return DataType.Empty;
			}
			if (value is Int64)
			{
				return DataType.Integer;
			}
			if (value is Double)
			{
				return DataType.Decimal;
			}
			ITextToken token = value as ITextToken;
			if (token != null)
			{
				string tokenContent = GetTokenContent(token);
				if (RuntimeTokens.IsTokenExpression(tokenContent))
				{
					return this.HandleTokenExpression(context, errors, tokenContent);
				}
				return DataType.String;
			}
			else
			{
				return DataType.Unknown;
			}
		}

		private DataType HandleTokenExpression(IXPathConstraintContext context, ErrorCollection errors, string text)
		{
			string message;
			DataType dataType;
			// With LimitTokens only the restricted token form is parsed. A failed parse records an
			// error but still returns the type the parse produced, and the current-object and role
			// checks below are skipped.
			if (context.LimitTokens)
			{
				if(!RuntimeTokens.ParseMicroflowTokenExpression(RuntimeTokens.FromTokenExpression(text), out dataType))
				{
					errors.AddError(ProblemDescriptions.CE6723__INVALID_TOKEN(text), Range);
				}
				return dataType;
			}
			if (!RuntimeTokens.ParseTokenExpression(text, out message, out dataType, context.CurrentObjectDataType))
			{
				errors.LegacyAddError(Localizations.NotI18n(message), Range);
				return DataType.Unknown;
			}
			// The token type is only examined when the context disallows the current object.
			if (!allowCurrentObject)
			{
				RuntimeTokens.RuntimeTokenType tokenType;
				RuntimeTokens.CheckTokenType(text, out tokenType, ref message);
				if (tokenType == RuntimeTokens.RuntimeTokenType.CurrentObject)
				{
					errors.AddError(ProblemDescriptions.CE6723__INVALID_TOKEN("[%CurrentObject%]"), Range);
					return DataType.Unknown;
				}
			}
			// A user-role token must resolve to a role in the project; userRoleId exists only if
			// Postprocess found a role name.
			if ((userRoleId != null) && (context.GetProject().Resolve<Zenranix.Modeler.Security.IUserRole>(userRoleId) == null))
			{
				errors.AddError(ProblemDescriptions.CE6724__UNKNOWN_ROLE(Description.TypeAndName(userRoleId, true, true)), Range);
				return DataType.Unknown;
			}
			return dataType;
		}

		/// <summary>
		/// Drops the first and last character, the quotes, so 'abc' gives abc; a Text shorter than
		/// two characters makes Substring throw.
		/// </summary>
		private static string GetTokenContent(ITextToken token)
		{
			return token.Text.Substring(1, token.Text.Length - 2);
		}

		public override TResult Accept<TResult>(IExprVisitor<TResult> visitor)
		{
			return visitor.Visit(this);
		}

		/// <summary>
		/// The quote that opens the token decides which doubled quote collapses: 'it''s' gives
		/// it's, while a double-quoted token turns each pair of double quotes into one.
		/// </summary>
		private string GetUnescapedContent(ITextToken token)
		{
			string value = GetTokenContent(token);
			if (token.Text.StartsWith("\""))
			{
				return value.Replace("\"\"", "\"");
			}
			else
			{
				return value.Replace("''", "'");
			}
		}

		/// <summary>
		/// A token prints with its quotes; a null value gives null.
		/// </summary>
		public override string ToString()
		{
			return this.value as ITextToken == null ? this.value?.ToString() : ((ITextToken) this.value).Text;
		}
	}
}
