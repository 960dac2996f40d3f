/*
 * Maps each selectable document object type to the constructor of the form that edits it, and
 * builds forms on demand. Init narrows element types by name and attributes, finds form classes
 * marked with FormAttribute and pairs them through the attribute's ElementType. It fails if any
 * element lacks exactly one usable form. GetForm then invokes the stored constructor with the
 * object and injected services, so Init must run before GetForm.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Plugins.Gui;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Modeler.Utility.Logging;

namespace Zenranix.Modeler.Core.View.FormRegistry
{
    [Service]
    public class FormRegistry : GuiPluginBase, IFormRegistry
    {
        private readonly ITypesProvider typesProvider;
        private readonly IContainer container;
        private readonly ILogger logger;
        
        private Dictionary<Type, ConstructorInfo> dictionary;

        public FormRegistry(ITypesProvider typesProvider, ILogManager logManager, IContainer container)
        {
            this.typesProvider = typesProvider;
            this.container = container;
            this.logger = logManager.GetCurrentClassLogger();
        }

        public override void Init()
        {
            // Due to heavy costs of reflection on startup, scan Database.TypeCache for types with an arbitrary predicate first and then, only from these types,
            // scan via reflection for eligible form types.
            IEnumerable<Type> candidateTypes = Database.TypeCache.Types.Where(ShouldHaveForm).ToList();

            IList<Type> assemblyTypes = this.typesProvider.GetTypes();
            // FormAttribute is looked up without inheritance, and a form class must also implement
            // IDocumentObjectForm.
            List<Type> allFormTypes = assemblyTypes.Where(t => t.HasAttribute<FormAttribute>(false) && typeof(IDocumentObjectForm).IsAssignableFrom(t)).ToList();

            dictionary = candidateTypes.ToDictionary(dot => dot, dot => GetFormConstructor(allFormTypes, dot));

            // GetFormConstructor logs each failure first, so this one exception covers every
            // missing or ambiguous form at once.
            if (dictionary.Values.Any(v => v == null))
            {
                throw new InvalidOperationException("Form registry failed to initialize. See the logs for details.");
            }
        }
        
        public IDocumentObjectForm GetForm(IDocumentObject obj)
        {
            // The lookup uses the exact runtime type, so a subclass of a registered type has no
            // form.
            if (!dictionary.TryGetValue(obj.GetType(), out var constructor))
            {
                throw new InvalidOperationException("No form registered for " + obj.GetType().FullName);
            }

            // For a constructor (E e, IFoo foo, int n = 3), the arguments become obj,
            // container.Resolve(IFoo) and 3.
            object[] args = constructor.GetParameters()
                .Skip(1) // skip the first parameter (i.e. the IDocumentObject)
                .Select(p => p.HasDefaultValue ? p.DefaultValue : container.Resolve(p.ParameterType))
                .Prepend(obj)
                .ToArray();
            return (IDocumentObjectForm) constructor.Invoke(args);
        }
        
        private static bool ShouldHaveForm(Type t)
        {
            string name = ObjectUtil.ThrowIfNull(t.FullName);
            // A type named X.WebUI.Navigation.Menu is excluded. X.WebUI.Pages.Page passes the name
            // checks but still needs SelectableElementAttribute, no ObsoleteAttribute and a
            // concrete class.
            return name.Contains(".WebUI.")
                   && !name.Contains(".Navigation.")
                   && !name.Contains(".PluginWidgets.")
                   && !t.HasAttribute<ObsoleteAttribute>(true)
                   && !t.IsAbstract
                   && t.HasAttribute<SelectableElementAttribute>(true);
        }
        
        private ConstructorInfo GetFormConstructor(IEnumerable<Type> formTypes, Type elementType)
        {
            // Forms that lack the attribute or have a different ElementType are skipped; zero or
            // several matches log an error and yield null.
            List<Type> form = formTypes.Where(ft => ft.GetCustomAttribute<FormAttribute>()?.ElementType == elementType).ToList();
            
            switch (form.Count)
            {
                case 0:
                    LoggerUtil.Error(logger, "No form found for " + elementType.FullName);
                    return null;
                case 1:
                    Type formType = form[0];
                    // The constructor's first parameter must be exactly the element type; a null
                    // result, including when no constructor matches, is logged below.
                    ConstructorInfo constructor =
                        formType.GetConstructors().Where(c => c.GetParameters().FirstOrDefault()?.ParameterType == elementType).SingleOrDefaultSafe();
                    if (constructor == null)
                    {
                        LoggerUtil.Error(logger, "No valid constructor found in form " + formType.FullName);
                    }

                    return constructor;
                default:
                    LoggerUtil.Error(logger,
                        "More than one form found for " + elementType.FullName + ": " +
                        form.Select(ft => ft.FullName).CommasAnd(" and "));
                    return null;
            }
        }
    }
}
