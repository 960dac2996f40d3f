/*
 * Models a literal in an XPath constraint, holding a parsed token, a long, a double or null. Token
 * text keeps its surrounding quotes, which GetTokenContent strips. Check relies on Postprocess
 * having run: Postprocess records whether the context allows the current object and, for a
 * user-role token, creates the role identifier that CollectIdentifiers reports and
 * HandleTokenExpression resolves against the project. Check maps the value to a type and sends
 * token expressions to HandleTokenExpression for validation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.TextEditor;

namespace Zenranix.Modeler.XPathConstraints
{
	/// <summary>
	/// Represents a literal xpath expression.
	/// </summary>
	public class LiteralExpr : Expr
	{
		private readonly object value;
		/// <summary>
		/// Stays false until Postprocess sets it, so without Postprocess the CurrentObject token is
		/// rejected.
		/// </summary>
		private bool allowCurrentObject;
		/// <summary>
		/// Non-null only when the last Postprocess found a user-role token.
		/// </summary>
		private UserRoleIdentifier userRoleId;

		/// <summary>
		/// Initializes a new instance of <see cref="LiteralExpr"/>.
		/// </summary>
		/// <param name="value"></param>
		internal LiteralExpr(object value)
		{
			this.value = value;
		}

		internal string GetText()
		{
			// Casts without a check, so the value must be a token.
			return this.GetTokenContent((Antlr.Runtime.IToken) this.value);
		}

		public bool IsToken
		{
			get
			{
				// The type test comes first, so a non-token value gives false before any cast.
				return this.value is Antlr.Runtime.IToken && RuntimeTokens.IsTokenExpression(this.GetTokenContent((Antlr.Runtime.IToken) this.value));
			}
		}

		public string TokenContent
		{
			get
			{
				return RuntimeTokens.FromTokenExpression(this.GetText());
			}
		}

		/// <summary>
		/// Returns the unescaped content of this literal expression.
		/// </summary>
		public object GetValueContent()
		{
			var asToken = this.value as Antlr.Runtime.IToken;
			if (asToken != null)
			{
				return this.GetUnescapedContent(asToken);
			}

			return this.value;
		}

		internal override void Postprocess(IXPathConstraintContext context)
		{
			this.allowCurrentObject = context.AllowCurrentObject;
			// Cleared first so re-running on a literal without a role drops a role found earlier.
			this.userRoleId = null;
			var token = this.value as Antlr.Runtime.IToken;
			if (token == null)
				return;
			var text = this.GetTokenContent(token);
			if (!RuntimeTokens.IsTokenExpression(text))
				return;
			Result<string> userRoleNameResult = RuntimeTokens.GetUserRoleName(text);
			if (!userRoleNameResult.Successful)
				return;

			this.userRoleId = new UserRoleIdentifier(userRoleNameResult.Value);
			// Keeps the token text in step with the role: on a change the literal is rewritten,
			// e.g. a role renamed Admin gives '[%UserRole_Admin%]' including the single quotes.
			this.userRoleId.Changed += () => token.Text = "'[%UserRole_" + this.userRoleId.Name + "%]'";
		}

		internal override void CollectIdentifiers(List<Identifier> identifiers)
		{
			if (this.userRoleId != null)
			{
				identifiers.Add(this.userRoleId);
			}
		}

		internal override IEnumerable<Expr> GetChildren()
		{
			return Enumerable.Empty<Expr>();
		}

		public override DataType Check(IXPathConstraintContext context, ErrorCollection errors)
		{
			if (this.value == null)
			{
				return DataType.Empty;
			}

			// A long is typed Integer and a double Decimal, not Float.
			if (this.value is long)
			{
				return DataType.Integer;
			}

			if (this.value is double)
			{
				return DataType.Decimal;
			}

			var token = this.value as Antlr.Runtime.IToken;
			if (token != null)
			{
				string text = this.GetTokenContent(token);
				if (RuntimeTokens.IsTokenExpression(text))
				{
					return this.HandleTokenExpression(context, errors, text);
				}

				return DataType.String;
			}
			
			return DataType.Unknown;
		}

		private DataType HandleTokenExpression(IXPathConstraintContext context, ErrorCollection errors, string text)
		{
			// With LimitTokens only microflow tokens are accepted; on failure an error is added,
			// but whatever type the parse left in the out parameter is still returned.
			if (context.LimitTokens)
			{
				DataType type;
				if (!RuntimeTokens.ParseMicroflowTokenExpression(RuntimeTokens.FromTokenExpression(text), out type))
				{
					errors.AddError(ProblemDescriptions.CE6723__INVALID_TOKEN(text), this.Range);
				}
				return type;
			}

			DataType tokenType;
			string error;
			if (!RuntimeTokens.ParseTokenExpression(text, out error, out tokenType))
			{
				errors.LegacyAddError(error, this.Range);
				return DataType.Unknown;
			}

			// CheckTokenType is used only to detect the CurrentObject token; any message it writes
			// to the error parameter is not reported.
			if (!this.allowCurrentObject)
			{
				RuntimeTokens.RuntimeTokenType tokenParseResult;
				RuntimeTokens.CheckTokenType(text, out tokenParseResult, ref error);
				if (tokenParseResult == RuntimeTokens.RuntimeTokenType.CurrentObject)
				{
					errors.AddError(ProblemDescriptions.CE6723__INVALID_TOKEN("[%CurrentObject%]"), this.Range); 
					return DataType.Unknown;
				}
			}

			// A user-role token is valid only if the role resolves in the project; otherwise
			// CE6724 is reported and the type is Unknown.
			if (this.userRoleId != null)
			{
				if (context.GetProject().Resolve<IUserRole>(this.userRoleId) == null)
				{
					errors.AddError(ProblemDescriptions.CE6724__UNKNOWN_ROLE(Description.TypeAndName(this.userRoleId)), this.Range);
					return DataType.Unknown;
				}
			}

			return tokenType;
		}

		private string GetTokenContent(Antlr.Runtime.IToken token)
		{
			// Drops the first and last character, the quotes; e.g. 'abc' with its quotes gives
			// abc.
			return token.Text.Substring(1, token.Text.Length - 2);
		}

		public override TResult Accept<TResult>(IExprVisitor<TResult> visitor)
		{
			return visitor.Visit(this);
		}

		private string GetUnescapedContent(Antlr.Runtime.IToken token)
		{
			string text = this.GetTokenContent(token);
			// Doubled quotes of the kind that opened the literal collapse to one: "a""b" gives
			// a"b, and 'it''s' gives it's.
			if (token.Text.StartsWith("\""))
			{
				return text.Replace("\"\"", "\"");
			}

			return text.Replace("''", "'");
		}
	}
}
