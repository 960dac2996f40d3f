/*
 * Converts element paths into a legacy form and finds elements by such a path.
 * GetLegacyElementPath rebuilds a path step by step; it can drop choice and inheritance steps, and
 * it can clear the type name of a step whose type matches the preceding choice or inheritance
 * step. FindElementByLegacyPath searches the element tree depth-first, comparing each element's
 * converted path with the wanted one.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.Integration
{
    public static class LegacyElementPathConverter
    {
        public static IElement FindElementByLegacyPath(IElement element, IElementPath oldMappingElementPath, bool removeChoice, bool removeInheritance, bool removeBaseType)
        {
            if (element.Path == null || oldMappingElementPath == null)
            {
                return null;
            }

            IElementPath legacyPath = GetLegacyElementPath(element.Path, removeChoice, removeInheritance, removeBaseType);
            if (legacyPath.Equals(oldMappingElementPath))
            {
                return element;
            }

            // Prunes any subtree whose legacy path is not a prefix of the wanted path, since no
            // descendant of it can then match.
            if (!oldMappingElementPath.StartsWith(legacyPath))
            {
                return null;
            }

            // Only children that are already cached are searched; this method loads no children.
            if (element.CachedChildren == null)
            {
                return null;
            }

            foreach (IElement childElement in element.CachedChildren)
            {
                IElement matchingElement = FindElementByLegacyPath(childElement, oldMappingElementPath, removeChoice, removeInheritance, removeBaseType);
                if (matchingElement != null)
                {
                    return matchingElement;
                }
            }

            return null;
        }

        public static IElementPath GetLegacyElementPath(IElementPath elementPath, bool removeChoice, bool removeInheritance, bool removeBaseType)
        {
            List<IElementPathStep> legacyPath=new List<IElementPathStep>();

            string baseType = string.Empty;
            // baseType holds the type of the last choice or inheritance step and is reset after
            // every kept step, so only the next kept step can lose its type.
            foreach (IElementPathStep step in elementPath.Steps)
            {
                var elementName = XmlElementPathStepUtil.GetElementName(step);
                var qualifiedTypeName = XmlElementPathStepUtil.GetQualifiedTypeName(step);

                if (elementName == "(choice)")
                {
                    baseType = qualifiedTypeName;

                    if (removeChoice)
                    {
                        continue;
                    }
                }

                if (elementName.StartsWith("(inheritance) "))
                {
                    baseType = qualifiedTypeName;
                    if (removeInheritance)
                    {
                        continue;
                    }
                }

                var path = new ElementPathStep(step);
                // The non-empty check stops steps that have no type name from matching an empty
                // baseType. Example: steps A, '(inheritance) X' of type T, and B of type T, with
                // both removals on, give A and then B without a type. With removeInheritance off,
                // the inheritance step itself loses T, and B keeps it.
                if (removeBaseType && qualifiedTypeName == baseType
                    && !string.IsNullOrEmpty(XmlElementPathStepUtil.GetQualifiedTypeName(path)))
                {
                    path = (ElementPathStep)XmlElementPathStepUtil.Create(XmlElementPathStepUtil.GetQualifiedElementName(path), string.Empty);
                }

                baseType = string.Empty;
                legacyPath.Add(path);
            }

            return new ElementPath(legacyPath);
        }
    }
}
