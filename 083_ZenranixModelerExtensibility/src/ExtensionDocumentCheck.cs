/*
 * Collects every consistency-check extension from the C# extension registries and pairs it with
 * the structure type named by its generic base class. When there are none, it returns before
 * building any model. Otherwise it wraps the project in an ExtensionModel, walks each unit and
 * every storage object beneath it, and keeps the objects whose API interface some check accepts.
 * For each kept object it calls every matching check's Check method by reflection. Each error a
 * check returns becomes a project problem, which is placed at the document object behind the
 * error's structure when there is one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Extensibility.Model;
using Zenranix.Modeler.Extensibility.Registries;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects.Changes;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.StudioPro.ExtensionsAPI.ConsistencyCheck;
using IProjectCheck = Zenranix.Modeler.Projects.Checks.IProjectCheck;

namespace Zenranix.Modeler.Extensibility
{
    /// <summary>
    /// Runs the consistency checks of the loaded .NET extensions (their ConsistencyCheckExtension&lt;T&gt;
    /// exports) over the app, through the Extensions API's model of it: each check gets every
    /// structure of its type (the modules, their documents and the model objects in them), and its
    /// errors and warnings go to the project's problems at the structure's model object.
    /// </summary>
    [Service]
    public class ExtensionDocumentCheck : IProjectCheck
    {
        /// <summary>
        /// All registries are taken, but only the CSharpExtensionRegistry ones supply checks.
        /// </summary>
        private readonly IEnumerable<IExtensionRegistry> extensionRegistries;

        public ExtensionDocumentCheck(IEnumerable<IExtensionRegistry> extensionRegistries)
        {
            this.extensionRegistries = extensionRegistries;
        }

        public int Weight => 5;

        public void OnProjectClosed()
        {
        }

        public void Check(IProject project, ProjectChanges changes, IProblems problems, CancellationToken cancellationToken)
        {
            // Extensions that don't derive from ConsistencyCheckExtension<> get a null structure
            // type and are dropped here, so every remaining pair has a usable type.
            var checks = extensionRegistries.OfType<CSharpExtensionRegistry>()
                .SelectMany(registry => registry.GetLoadedExtensions().Values.OfType<CSharpExtensionInfo>())
                .SelectMany(info => info.Extensions)
                .Select(extension => (extension, structureType: StructureTypeOf(extension.GetType())))
                .Where(check => check.structureType != null)
                .ToList();
            // Returning here means no ExtensionModel is built when no loaded extension checks
            // anything.
            if (checks.Count == 0)
            {
                return;
            }

            var model = new ExtensionModel(project);
            // Each unit is taken together with all the storage objects inside it. An object whose
            // type has no API interface fails the pattern match and is skipped. Distinct ensures
            // that an object reached more than once is checked only once.
            var structures = model.GetUnits().ToList().Select(unit => (IStorageObject)ExtensionModel.OriginalOf(unit))
                .SelectMany(unit => new[] { unit }.Concat(unit.GetAllStorageObjects<IStorageObject>()))
                .Where(original => checks.Any(check => ExtensionModel.ApiInterfaceOf(original.GetType()) is { } apiInterface && check.structureType.IsAssignableFrom(apiInterface)))
                .Distinct();
            foreach (var original in structures)
            {
                // Cancellation is only looked at between structures, so a check that is already
                // running is not interrupted.
                cancellationToken.ThrowIfCancellationRequested();
                // A structure can match several checks, for example one written against a base
                // interface and one against a derived interface; each of them runs.
                foreach (var (extension, structureType) in checks.Where(check => check.structureType.IsAssignableFrom(ExtensionModel.ApiInterfaceOf(original.GetType()))))
                {
                    // The structure is wrapped as the API type this check's generic argument
                    // names, not as its own most specific interface.
                    var structure = model.Wrap(original, structureType);
                    // The structure type is only known at runtime, so Check is found by its exact
                    // parameter types (structureType, IModel). Its result is cast to
                    // ConsistencyError items. An exception thrown inside the check reaches the
                    // caller wrapped in a TargetInvocationException.
                    var errors = (IEnumerable<ConsistencyError>)extension.GetType().GetMethod("Check", new[] { structureType, typeof(StudioPro.ExtensionsAPI.Model.IModel) })
                        .Invoke(extension, new[] { structure, model });
                    foreach (var error in errors)
                    {
                        // Any severity other than Warning becomes an error. The extension's
                        // message is passed as the argument of a "{0}" template rather than used
                        // as the template itself.
                        var problem = new Problem(error.Severity == Severity.Warning ? ProblemSeverity.Warning : ProblemSeverity.Error, "{0}".I18n(error.Message));
                        problems.AddProblem(problem);
                        // A problem whose structure has no document object behind it stays in the
                        // list without a location. A null element name is passed on as empty.
                        if (ExtensionModel.OriginalOf(error.Structure) is IDocumentObject documentObject)
                        {
                            problem.At(documentObject, error.ElementName ?? "");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Walks up the base classes. For example, a class deriving from
        /// ConsistencyCheckExtension&lt;IEntity&gt;, directly or through another class, gives
        /// IEntity. It returns null when no base class is that generic type.
        /// </summary>
        private static Type StructureTypeOf(Type extensionType)
        {
            for (var type = extensionType; type != null; type = type.BaseType)
            {
                if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(ConsistencyCheckExtension<>))
                {
                    return type.GetGenericArguments()[0];
                }
            }

            return null;
        }
    }
}
