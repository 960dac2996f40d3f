/*
 * Fixed argument names: a placeholder, the mapping parent and the mapping parameter.
 */
namespace Zenranix.Modeler.Integration
{
    public static class KnownMappingArgumentName
    {
        public static string Empty => "-";

        public static string Parent => "MappingParent";

        public static string Parameter => "MappingParameter";
    }
}
