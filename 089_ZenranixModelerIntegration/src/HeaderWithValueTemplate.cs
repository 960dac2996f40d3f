/*
 * Models one named request header of a REST operation whose value is a ValueTemplate, and
 * validates the header name before sending. Name and Value live in undo-aware fields, and
 * assigning a Value also makes this header its container. Check and CheckForSend apply one rule
 * set: the name must be non-empty and use only printable ASCII characters outside the separator
 * set.
 */
#nullable enable
using System;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    [ModelClass("Rest", "HeaderWithValueTemplate", SdkName = "Rest$HeaderWithValueTemplate")]
    public sealed class HeaderWithValueTemplate : DocumentObject<RestOperation>, ISendChecker
    {
        /// <summary>
        /// Characters a header name may not contain: the HTTP token separators, including space and
        /// horizontal tab.
        /// </summary>
        private const string SEPARATORS = "()<>@,;:\\\"/[]?={} \t";

        public const string DEFAULT_NAME = "";

        [ModelProperty("Name", RetentionType.Persistent, SdkName = "name", IsPublic = true)]
        public string Name
        {
            get => _name.Value;
            set => _name.Value = value;
        }

        private readonly UndoAware<string> _name;

        [ModelProperty("Value", RetentionType.Persistent, SdkName = "value")]
        public ValueTemplate Value
        {
            get => _value.Value;
            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException(nameof(value));
                }

                _value.Value = value;
                value.Container = this;
            }
        }

        private readonly UndoAware<ValueTemplate> _value;

        public HeaderWithValueTemplate(RestOperation container, string name, [NotNull] ValueTemplate value) : base(container)
        {
            if (value == null)
            {
                throw new System.ArgumentNullException(nameof(value));
            }

            _name = new UndoAware<string>(this, name);
            _value = new UndoAware<ValueTemplate>(this, value);

            // The supplied ValueTemplate may have no container, as the one from the implicit
            // constructor does, so the header claims it here.
            UndoManager.JustDo(this, () => Value.Container = this);
        }

        /// <summary>
        /// Marked as used implicitly, with no visible callers; it passes DEFAULT_NAME and a fresh
        /// ValueTemplate that has no container to the main constructor.
        /// </summary>
        [UsedImplicitly]
        HeaderWithValueTemplate(RestOperation container) : this(container, DEFAULT_NAME, new ValueTemplate(null, ""))
        {
        }

        public void Check(IProblems problems)
        {
            CheckForSend(problems);
        }

        public void CheckForSend(IProblems problems)
        {
            if (string.IsNullOrEmpty(Name))
            {
                problems.AddError(ProblemDescriptions.CE0725__NAME_CANNOT_BE_EMPTY).At(this);
                // Returning here reports only the empty-name error and skips the character check.
                return;
            }

            if (!Name.All(IsValidHeaderChar))
            {
                problems.AddError(ProblemDescriptions.CE7072__INVALID_HEADER_NAME).At(this);
            }
        }

        /// <summary>
        /// Separators are rejected first, then any code outside 32 to 126: "X-Api-Key" passes,
        /// "Content Type" fails on the space, and "é" (code 233) fails the range test.
        /// </summary>
        private static bool IsValidHeaderChar(char c)
        {
            if (SEPARATORS.Contains(c))
            {
                return false;
            }

            var intValue = (int)c;
            return intValue >= 32 && intValue <= 126;
        }

        public override string GetHelpPageName() => "consumed-rest-service/#add-headers";
    }
}
