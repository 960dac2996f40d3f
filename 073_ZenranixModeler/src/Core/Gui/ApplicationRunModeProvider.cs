/*
 * Records once whether the application runs headless; a read before InitOnce, or a second
 * InitOnce, fails its precondition check.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.Gui
{
    [Service]
    internal class ApplicationRunModeProvider : IApplicationRunModeProvider
    {
        /// <summary>
        /// Null means not yet initialized; both precondition checks compare against it.
        /// </summary>
        bool? isHeadless = default;

        public bool IsHeadless()
        {
            Validate.Precondition(isHeadless != default,
                $"{HelpUtil.ApplicationName} is not initialized yet.");
            return isHeadless.Value;
        }

        public void InitOnce(bool _isHeadless)
        {
            Validate.Precondition(isHeadless == default,
                $"{HelpUtil.ApplicationName} cannot be initialized more than once.");
            Init(_isHeadless);
        }

        /// <summary>
        /// Skips the once-only check, so subclasses can set the value again.
        /// </summary>
        protected void Init(bool _isHeadless)
        {
            isHeadless = _isHeadless;
        }
    }
}
