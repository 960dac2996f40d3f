/*
 * Fixed English error messages for the Data Importer build extension, kept as numbered string
 * constants in a static class. Being const, each value is copied into any code that uses it at
 * compile time.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.DataImporter.ZenranixBuildExtension.Constants
{
    public static class TorreTixExceptionConstants
    {
        /// <summary>
        /// The two literals are joined with + at compile time, so this is still one constant
        /// string.
        /// </summary>
        public const string MX_EXP_MESSAGE_001 = "The build extension has failed due to the absence of the runtime module containing the actual java action named 'DataImport' from the marketplace module. " +
            "Please make sure to fulfill this condition before proceeding with the extension build.";
        /// <summary>
        /// Ends with " : ", so any text joined after it follows the colon.
        /// </summary>
        public const string MX_EXP_MESSAGE_002 = "Could not resolve runtime Java Action : ";
        public const string MX_EXP_MESSAGE_003 = "Could not find a document param";
        public const string MX_EXP_MESSAGE_004 = "TemplateName not found";
        public const string MX_EXP_MESSAGE_005 = "Document param cannot be empty";
        public const string MX_EXP_MESSAGE_006 = "Failed to read template document";
        public const string MX_EXP_MESSAGE_007 = "Failed to set Entity in runtime Java Action";
        public const string MX_EXP_MESSAGE_008 = "Sheet cannot be null";
        public const string MX_EXP_MESSAGE_009 = "Template cannot be null";
        public const string MX_EXP_MESSAGE_010 = "Limit can not be null";
        public const string MX_EXP_MESSAGE_011 = "Supported data types are List or Object type.";
    }
}
