/*
 * Runs the static Init method of each attributed style class returned by the types provider,
 * lowest Priority first.
 */
using System.Linq;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.Theming
{
    public static class StylesInitializer
    {
        public static void InitColorScheme()
        {
            ColorScheme.Init();
        }

        public static void InitializeStyleTypes(ITypesProvider typesProvider)
        {
            // Static classes are abstract in metadata, so this filter picks them up. Attributes
            // are matched without inheritance.
            var types = typesProvider.GetTypes()
                .Where(type => type.IsClass && type.IsAbstract && !type.IsGenericTypeDefinition)
                .Where(type => type.HasAttribute<StylesInitializerAttribute>(false));

            // OrderBy is stable, so classes with equal priority, including the Int32.MaxValue
            // default, keep the provider's order after lower priorities.
            var sortedTypes = types.OrderBy(t => t.FindAttribute<StylesInitializerAttribute>(false).Priority);

            foreach (var type in sortedTypes)
                StylesInitializerAttribute.Initialize(type);
        }
    }
}
