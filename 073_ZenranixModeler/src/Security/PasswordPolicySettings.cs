/*
 * Holds a project's password policy as a document object owned by ProjectSecurity. It stores a
 * minimum length and three requirement flags, each in an UndoAware field so that property changes
 * join the undo history. PasswordGenerator reads these settings, including the SYMBOLS set, when
 * it builds passwords.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects.Security;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Security
{
	[ModelClass("Security", "PasswordPolicySettings", SdkName = "Security$PasswordPolicySettings")]
	public sealed class PasswordPolicySettings : DocumentObject<ProjectSecurity>
	{
		/// <summary>
		/// PasswordGenerator uses the larger of 10 and this value, so the default of 12 produces
		/// 12-character passwords, while a policy of 8 still produces 10.
		/// </summary>
		public const int DEFAULT_MINIMUM_LENGTH = 12;
		public const bool DEFAULT_REQUIRE_MIXED_CASE = false;
		public const bool DEFAULT_REQUIRE_SYMBOL = false;
		public const bool DEFAULT_REQUIRE_DIGIT = false;
		/// <summary>
		/// Backslash and double quote are escaped in the literal, giving 32 symbols; the generator
		/// draws from them only when RequireSymbol is set.
		/// </summary>
		public const string SYMBOLS = "`~!@#$%^&*()-_=+[{]}\\|;:'\"<,>./?";
		private readonly UndoAware<int> _minimumLength;
		private readonly UndoAware<bool> _requireMixedCase;
		private readonly UndoAware<bool> _requireSymbol;
		private readonly UndoAware<bool> _requireDigit;

		[ModelProperty("MinimumLength", RetentionType.Persistable, SdkName = "minimumLength")]
		public int MinimumLength
		{
			get { return _minimumLength.Value; }
			set { _minimumLength.Value = value; }
		}

		[ModelProperty("RequireMixedCase", RetentionType.Persistable, SdkName = "requireMixedCase")]
		public bool RequireMixedCase
		{
			get { return _requireMixedCase.Value; }
			set { _requireMixedCase.Value = value; }
		}

		[ModelProperty("RequireSymbol", RetentionType.Persistable, SdkName = "requireSymbol")]
		public bool RequireSymbol
		{
			get { return _requireSymbol.Value; }
			set { _requireSymbol.Value = value; }
		}

		[ModelProperty("RequireDigit", RetentionType.Persistable, SdkName = "requireDigit")]
		public bool RequireDigit
		{
			get { return _requireDigit.Value; }
			set { _requireDigit.Value = value; }
		}

		/// <summary>
		/// Each UndoAware is tied to this object and starts at its matching DEFAULT_ constant, so a
		/// new policy has length 12 and every requirement switched off.
		/// </summary>
		public PasswordPolicySettings(ProjectSecurity container) : base(container)
		{
			_minimumLength = new UndoAware<int>(this, DEFAULT_MINIMUM_LENGTH);
			_requireMixedCase = new UndoAware<bool>(this, DEFAULT_REQUIRE_MIXED_CASE);
			_requireSymbol = new UndoAware<bool>(this, DEFAULT_REQUIRE_SYMBOL);
			_requireDigit = new UndoAware<bool>(this, DEFAULT_REQUIRE_DIGIT);
		}

		/// <summary>
		/// Key of the help topic shown for this object.
		/// </summary>
		public override string GetHelpPageName()
		{
			return "password-policy";
		}
	}
}
