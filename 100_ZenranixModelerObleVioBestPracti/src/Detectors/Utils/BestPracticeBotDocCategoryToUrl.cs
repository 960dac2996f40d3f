/*
 * Maps each performance best-practice code, MXP001 through MXP016, to a relative documentation
 * path with an anchor. Every value is a constant string with no scheme or host.
 */
namespace Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Utils {
    public static class BestPracticeBotDocCategoryToUrl {
		/// <summary>
		/// Each value is the page name performance-best-practices, then '#', then the property name
		/// in lower case. For example, Mxp007 gives performance-best-practices#mxp007. A new code
		/// should follow this same form.
		/// </summary>
		public static string Mxp001 => "performance-best-practices#mxp001";
		public static string Mxp002 => "performance-best-practices#mxp002";
		public static string Mxp003 => "performance-best-practices#mxp003";
		public static string Mxp004 => "performance-best-practices#mxp004";
		public static string Mxp005 => "performance-best-practices#mxp005";
		public static string Mxp006 => "performance-best-practices#mxp006";
		public static string Mxp007 => "performance-best-practices#mxp007";
		public static string Mxp008 => "performance-best-practices#mxp008";
		public static string Mxp009 => "performance-best-practices#mxp009";
        public static string Mxp010 => "performance-best-practices#mxp010";
        public static string Mxp011 => "performance-best-practices#mxp011";
        public static string Mxp012 => "performance-best-practices#mxp012";
		public static string Mxp013 => "performance-best-practices#mxp013";
		public static string Mxp014 => "performance-best-practices#mxp014";
        
        public static string Mxp015 => "performance-best-practices#mxp015";
        
        public static string Mxp016 => "performance-best-practices#mxp016";
    }
}
