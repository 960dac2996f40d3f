using Zenranix.Modeler.Microflows.Expressions;

namespace Zenranix.Modeler.WebUI.Util.ClosePage
{
    /// <summary>
    /// Translates between the number of pages an action closes and the options its forms offer:
    /// 0 closes none, 1 the current page, 2 or more that many pages; closing the whole stack and
    /// clearing the history are stored as -1 and -2. Client actions store the number, microflow
    /// actions an integer expression (unset meaning none, which their form shows as one page).
    /// </summary>
    public static class ClosePageUtil
    {
        internal const int AllInStackNumber = -1;
        internal const int ClearHistoryNumber = -2;

        public static NumberOfPagesToCloseOptions NumberOfPagesToOption(int numberOfPages)
        {
            switch (numberOfPages)
            {
                case 0:
                    return NumberOfPagesToCloseOptions.None;
                case 1:
                    return NumberOfPagesToCloseOptions.Single;
                case AllInStackNumber:
                    return NumberOfPagesToCloseOptions.AllInStack;
                case ClearHistoryNumber:
                    return NumberOfPagesToCloseOptions.ClearHistory;
                default:
                    return numberOfPages > 1 ? NumberOfPagesToCloseOptions.Multiple : NumberOfPagesToCloseOptions.None;
            }
        }

        /// <summary>
        /// An unset expression closes no pages; one that is no whole number (a variable, a
        /// calculation) is a number of pages the user wrote, so Multiple.
        /// </summary>
        public static NumberOfPagesToCloseOptions NumberOfPagesToOption(MicroflowExpression numberOfPages)
        {
            if (numberOfPages == null)
            {
                return NumberOfPagesToCloseOptions.None;
            }

            int number;
            if (int.TryParse(numberOfPages.ToString().Trim(), out number))
            {
                return NumberOfPagesToOption(number);
            }

            return NumberOfPagesToCloseOptions.Multiple;
        }

        /// <summary>
        /// The expression text stored for an option.
        /// </summary>
        public static string OptionToNumberOfPages(NumberOfPagesToCloseOptions option)
        {
            return option.OptionToNumberOfPages().ToString();
        }

        public static string NumberOfPagesToCloseOptionToLabel(NumberOfPagesToCloseOptions option)
        {
            switch (option)
            {
                case NumberOfPagesToCloseOptions.None:
                    return "None";
                case NumberOfPagesToCloseOptions.Single:
                    return "Single";
                case NumberOfPagesToCloseOptions.Multiple:
                    return "Multiple";
                case NumberOfPagesToCloseOptions.AllInStack:
                    return "All in stack";
                default:
                    return "Clear history";
            }
        }
    }

    /// <summary>
    /// The number a client action stores for an option (kept apart from ClosePageUtil, whose
    /// OptionToNumberOfPages gives the microflow actions' expression text).
    /// </summary>
    public static class NumberOfPagesToCloseOptionsExtensions
    {
        /// <summary>
        /// The number stored for an option; Multiple starts at two pages.
        /// </summary>
        public static int OptionToNumberOfPages(this NumberOfPagesToCloseOptions option)
        {
            switch (option)
            {
                case NumberOfPagesToCloseOptions.Single:
                    return 1;
                case NumberOfPagesToCloseOptions.Multiple:
                    return 2;
                case NumberOfPagesToCloseOptions.AllInStack:
                    return ClosePageUtil.AllInStackNumber;
                case NumberOfPagesToCloseOptions.ClearHistory:
                    return ClosePageUtil.ClearHistoryNumber;
                default:
                    return 0;
            }
        }
    }
}
