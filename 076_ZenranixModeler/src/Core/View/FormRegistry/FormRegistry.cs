/*
 * Builds, at plugin init, a map from document object type to the constructor of its form, then
 * creates forms on request. Init scans the provided types for a non-inherited FormAttribute on
 * classes implementing IDocumentObjectForm, keeps those with a constructor whose first parameter
 * is the element type, and rejects element types claimed by more than one form. HasForm and
 * GetForm depend on Init having run.
 */
using System.Reflection;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core.View.Documents;
using Zenranix.Modeler.Plugins.Gui;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Modeler.Utility.Logging;
using Wintellect.PowerCollections;

namespace Zenranix.Modeler.Core.View.FormRegistry
{
    [Service]
    public class FormRegistry : GuiPluginBase, IFormRegistry
    {
        private readonly ITypesProvider typesProvider;
        private readonly IContainer container;
        /// <summary>
        /// Null until Init runs; keyed by exact runtime type, so a subclass of a registered type
        /// finds no form.
        /// </summary>
        private Dictionary<Type, ConstructorInfo>? dictionary;

        public FormRegistry(ITypesProvider typesProvider, ILogManager logManager, IContainer container)
        {
            this.typesProvider = typesProvider;
            this.container = container;
        }

        public override void Init()
        {
            MultiDictionary<Type, ConstructorInfo> formTypes = typesProvider
                .GetTypes()
                .Where(t => t.HasAttribute<FormAttribute>(inherit: false) && typeof(IDocumentObjectForm).IsAssignableFrom(t))
                .ToList()
                .Select(GetFormTypeMetadata)
                .Values()
                .ToMultiDictionary(e => e.Item1, e => e.Item2);
            dictionary = ValidateFormTypes(formTypes);
        }

        public bool HasForm(IDocumentObject obj) => dictionary!.ContainsKey(obj.GetType());
        
        public IDocumentObjectForm GetForm(IDocumentObject obj)
        {
            if (!dictionary!.TryGetValue(obj.GetType(), out var constructor))
            {
                throw new InvalidOperationException("No form registered for " + obj.GetType().FullName);
            }

            // The first constructor parameter is the object itself; each other parameter takes its
            // default value if it has one, otherwise it is resolved from the container. For a
            // constructor (MxImage obj, IDialogs d, int size = 3) the arguments become obj, the
            // resolved IDialogs and 3.
            var arguments = constructor.GetParameters()
                .Skip(1)
                .Select(p => p.HasDefaultValue ? p.DefaultValue : container.Resolve(p.ParameterType))
                .Prepend(obj)
                .ToArray();
            
            return (IDocumentObjectForm)constructor.Invoke(arguments)!;
        }

        private static Option<(Type, ConstructorInfo)> GetFormTypeMetadata(Type formType)
        {
            Type? formFor = formType.GetCustomAttribute<FormAttribute>()?.ElementType;
            if (formFor == null)
            {
                return Option.None;
            }

            // Only a constructor whose first parameter is exactly the element type qualifies; when
            // none does, the form type is left out of the map.
            ConstructorInfo? constructor = formType.GetConstructors()
                .Where(constructor => constructor.GetParameters().FirstOrDefault()?.ParameterType == formFor)
                .SingleOrDefaultSafe();

            return constructor == null ? Option.None : Option.Some((formFor, constructor));
        }

        private Dictionary<Type, ConstructorInfo> ValidateFormTypes(MultiDictionary<Type, ConstructorInfo> formTypes)
        {
            var result = new Dictionary<Type, ConstructorInfo>();
            foreach (var (type, forms) in formTypes)
            {
                // Two forms for the same element type stop Init with an error naming their
                // declaring types.
                if (forms.Count == 1)
                {
                    result[type] = forms.Single();
                }
                else
                {
                    throw new InvalidOperationException(
                        $"More than one form found for {type.FullName}: {forms.Select(c => c.DeclaringType?.FullName ?? c.Name).CommasAnd(" and ")}");
                }
            }

            return result;
        }
    }
}
