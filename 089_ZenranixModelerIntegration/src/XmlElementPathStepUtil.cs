/*
 * Helpers over path steps: they read element and type name parts, format qualified names, build
 * steps and recognise synthetic markers. The factory uses three markers, "(content)", "(choice)"
 * and an "(inheritance) " prefix, for steps that match no XML node, and GetIsRuntimeStep reports
 * false for those.
 */
namespace Zenranix.Modeler.Integration
{
    public static class XmlElementPathStepUtil
    {
        public const string CONTENT_NAME = "(content)";
        public const string CHOICE_NAME = "(choice)";
        /// <summary>
        /// The trailing space belongs to the prefix. StartsWith checks include it, and
        /// AddChildrenForInheritance strips exactly this length to recover the element name.
        /// </summary>
        public const string INHERITANCE_NAME = "(inheritance) ";

        public static string GetElementName(this IElementPathStep step)
        {
            return step.QualifiedElementName.Name;
        }

        public static string GetElementNamespace(this IElementPathStep step)
        {
            return step.QualifiedElementName.Namespace;
        }

        public static string GetTypeName(this IElementPathStep step)
        {
            return step.QualifiedTypeName.Name;
        }

        public static string GetTypeNamespace(this IElementPathStep step)
        {
            return step.QualifiedTypeName.Namespace;
        }

        /// <summary>
        /// The element name with its namespace in front, "namespace:name", as QName.From reads it;
        /// just the name when there is no namespace.
        /// </summary>
        public static string GetQualifiedElementName(this IElementPathStep step)
        {
            return ToQualifiedName(step.QualifiedElementName);
        }

        public static string GetQualifiedTypeName(this IElementPathStep step)
        {
            return ToQualifiedName(step.QualifiedTypeName);
        }

        private static string ToQualifiedName(QName name)
        {
            // Namespace "ns" and name "order" give "ns:order"; an empty or null namespace gives
            // just "order".
            return string.IsNullOrEmpty(name.Namespace) ? name.Name : name.Namespace + ":" + name.Name;
        }

        public static IElementPathStep Create(string qualifiedElementName, string qualifiedTypeName)
        {
            return new ElementPathStep(QName.From(qualifiedElementName), QName.From(qualifiedTypeName));
        }

        /// <summary>
        /// Returns false for the three synthetic steps and true for everything else. The
        /// inheritance step is matched by prefix, because the element name follows it.
        /// </summary>
        public static bool GetIsRuntimeStep(this IElementPathStep step)
        {
            var stepName = step.GetElementName();
            if (stepName == CHOICE_NAME)
            {
                return false;
            }

            if (stepName.StartsWith(INHERITANCE_NAME))
            {
                return false;
            }

            if (stepName == CONTENT_NAME)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// XmlSchemaUtil splits the name into namespace and local name, and only the local name
        /// gets the prefix, e.g. "order" becomes "(inheritance) order". A null or empty namespace
        /// becomes an empty string, and the type name is parsed with QName.From.
        /// </summary>
        public static IElementPathStep CreateInheritancePathStep(string name, string typeName)
        {
            var ns = XmlSchemaUtil.GetNamespace(name);
            var nm = XmlSchemaUtil.GetLocalName(name);
            if (!string.IsNullOrEmpty(ns))
            {
                return new ElementPathStep(new QName(ns, INHERITANCE_NAME + nm), QName.From(typeName));
            }

            return new ElementPathStep(new QName(string.Empty, INHERITANCE_NAME + nm), QName.From(typeName));
        }

        /// <summary>
        /// Element name, with the type in brackets when present: "item [BookType]".
        /// </summary>
        public static string ToDisplayString(this IElementPathStep step)
        {
            var elementName = step.GetElementName();
            var typeName = step.GetTypeName();
            if (!string.IsNullOrEmpty(typeName))
            {
                elementName += $" [{typeName}]";
            }

            return elementName;
        }

        /// <summary>
        /// Same as ToDisplayString but joined with a caret: "item^BookType".
        /// </summary>
        public static string ToDebugString(this IElementPathStep step)
        {
            var elementName = step.GetElementName();
            var typeName = step.GetTypeName();
            if (!string.IsNullOrEmpty(typeName))
            {
                elementName += "^" + typeName;
            }

            return elementName;
        }
    }
}
