/*
 * Creates the concrete mapping element for a schema element: a value or an object element, each in
 * an import or export variant. Every variant is built through its one-parameter constructor and
 * then filled by SetElement, and only object elements then get their default object handlings.
 */
using Zenranix.Modeler.DomainModels;

namespace Zenranix.Modeler.Integration
{
    public static class MappingElementFactory
    {
        /// <summary>
        /// T must have a public constructor taking exactly one IObjectMappingElement; the container
        /// is passed to it as the single argument.
        /// </summary>
        public static T Create<T>(IMappingElementContainer container, IElement element) where T : IMappingElement
        {
            var constructor = typeof(T).GetConstructor(new[] { typeof(IObjectMappingElement) });
            var t = (T) constructor.Invoke(new object[] { container });
            t.SetElement(element);
            return t;
        }

        public static IMappingElement Create(IMappingElementContainer container, IElement element, bool isImport)
        {
            IMappingElement child;
            // Value-type schema elements become value mapping elements, and every other element
            // becomes an object mapping element.
            if (element.IsValueType)
                if (isImport)
                    child = Create<ImportValueMappingElement>(container, element);
                else
                    child = Create<ExportValueMappingElement>(container, element);
            else
            {
                IObjectMappingElement objectChild;
                if (isImport)
                    objectChild = Create<ImportObjectMappingElement>(container, element);
                else
                    objectChild = Create<ExportObjectMappingElement>(container, element);

                // Runs only for object elements, after SetElement has already copied the schema
                // values.
                objectChild.SetDefaultObjectHandlings();
                child = objectChild;
            }

            return child;
        }
    }
}
