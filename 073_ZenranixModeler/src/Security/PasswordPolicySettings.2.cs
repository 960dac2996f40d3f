/*
 * Holds a project's password policy as four undo-aware values owned by ProjectSecurity, and
 * exposes each one as a model property saved with the project. By default the minimum length is 8
 * and mixed case, symbols and digits are not required. PasswordGenerator reads these values, and
 * PassPolicyTab edits them.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects.Security;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Security
{
    [ModelClass("Security", "PasswordPolicySettings")]
    public class PasswordPolicySettings : DocumentObject<ProjectSecurity>
    {
        private const int DEFAULT_MINIMUM_LENGTH = 8;
        private const bool DEFAULT_REQUIRE_MIXED_CASE = false;
        private const bool DEFAULT_REQUIRE_SPECIAL_CHARACTER = false;
        private const bool DEFAULT_REQUIRE_DIGIT = false;
        /// <summary>
        /// PasswordGenerator uses this set both for the required symbol and for filler characters.
        /// The backslash and the double quote are escaped, so each counts as a single symbol.
        /// </summary>
        public const string SYMBOLS = "`~!@#$%^&*()-_=+[{]}\\|;:'\"<,>./?";

        /// <summary>
        /// Each property reads and writes through its wrapper's Value rather than a plain field,
        /// and each wrapper is created with this object.
        /// </summary>
        private readonly UndoAware<int> _minimumLength;
        private readonly UndoAware<bool> _requireMixedCase;
        private readonly UndoAware<bool> _requireSpecialCharacter;
        private readonly UndoAware<bool> _requireDigit;

        public PasswordPolicySettings(ProjectSecurity container) : base(container)
        {
            _minimumLength = new UndoAware<int>(this, DEFAULT_MINIMUM_LENGTH);
            _requireMixedCase = new UndoAware<bool>(this, DEFAULT_REQUIRE_MIXED_CASE);
            _requireSpecialCharacter = new UndoAware<bool>(this, DEFAULT_REQUIRE_SPECIAL_CHARACTER);
            _requireDigit = new UndoAware<bool>(this, DEFAULT_REQUIRE_DIGIT);
        }

        [ModelProperty("MinimumLength", RetentionType.All)]
        public int MinimumLength
        {
            get { return _minimumLength.Value; }
            set { _minimumLength.Value = value; }
        }

        [ModelProperty("RequireMixedCase", RetentionType.All)]
        public bool RequireMixedCase
        {
            get { return _requireMixedCase.Value; }
            set { _requireMixedCase.Value = value; }
        }

        /// <summary>
        /// The saved name is RequireSymbol, but the backing field and default constant use the name
        /// "special character". Both refer to the same setting.
        /// </summary>
        [ModelProperty("RequireSymbol", RetentionType.All)]
        public bool RequireSymbol
        {
            get { return _requireSpecialCharacter.Value; }
            set { _requireSpecialCharacter.Value = value; }
        }

        [ModelProperty("RequireDigit", RetentionType.All)]
        public bool RequireDigit
        {
            get { return _requireDigit.Value; }
            set { _requireDigit.Value = value; }
        }
    }
}
