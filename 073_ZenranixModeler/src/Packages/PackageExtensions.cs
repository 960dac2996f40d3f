/*
 * File extension strings, without leading dots, for packages, protected modules and solution
 * templates.
 */
namespace Zenranix.Modeler.Packages
{
    public class PackageExtensions
    {
        public const string PACKAGE_EXTENSION = "mpk";
        public const string PROTECTED_MODULE_EXTENSION = "mxmodule";
        public const string SOLUTION_TEMPLATE_EXTENSION = "mxsolution";
    }
}
