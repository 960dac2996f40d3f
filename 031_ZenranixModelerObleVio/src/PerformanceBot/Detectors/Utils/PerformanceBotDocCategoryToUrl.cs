/*
 * Relative documentation paths for the performance rules. Each points to an anchor on one
 * best-practices page, named after the rule code in lower case.
 */
namespace Zenranix.Modeler.ObleVio.PerformanceBot.Detectors.Utils
{
    public static class PerformanceBotDocCategoryToUrl
    {
        /// <summary>
        /// Read-only properties that return constants. Detectors expose one through their
        /// DocumentationUrl property, as the MXP002 detector does with Mxp002.
        /// </summary>
        public static string Mxp001
        {
            get
            {
                // A relative path with an anchor, carrying no scheme or host.
                return "performance-best-practices#mxp001";
            }
        }

        public static string Mxp002
        {
            get
            {
                return "performance-best-practices#mxp002";
            }
        }

        public static string Mxp003
        {
            get
            {
                return "performance-best-practices#mxp003";
            }
        }

        public static string Mxp004
        {
            get
            {
                return "performance-best-practices#mxp004";
            }
        }

        public static string Mxp005
        {
            get
            {
                return "performance-best-practices#mxp005";
            }
        }

        public static string Mxp006
        {
            get
            {
                return "performance-best-practices#mxp006";
            }
        }

        public static string Mxp007
        {
            get
            {
                return "performance-best-practices#mxp007";
            }
        }

        public static string Mxp008
        {
            get
            {
                return "performance-best-practices#mxp008";
            }
        }
    }
}
