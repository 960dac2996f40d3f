using Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.Utility
{
    /// <summary>
    /// The error dialog for a failed result (029's older ResultUtil held these; 117's ResultUtil,
    /// the one built, did not).
    /// </summary>
    public static partial class ResultUtil
    {
        /// <summary>
        /// Returns true when the result failed and the dialog was shown. The details text is the
        /// exception's ToString, or empty when there is no exception.
        /// </summary>
        public static bool ShowErrorDialog(this Result result)
        {
            if (result.Failed)
            {
                ServiceLocator.Resolve<IDialogs>().Error(result.ErrorMessage, result.Exception?.ToString() ?? "");
                return true;
            }
            return false;
        }

        public static bool ShowErrorDialog<T>(this Result<T> result)
        {
            if (result.Failed)
            {
                ServiceLocator.Resolve<IDialogs>().Error(result.ErrorMessage, result.Exception?.ToString() ?? "");
                return true;
            }
            return false;
        }
    }
}
