/*
 * Generates one Java proxy source file, Microflows.java, holding the microflows of a single
 * module. Generate makes a "microflows" folder under the proxies directory and builds an
 * anonymous-object model through BuildModuleData. It then writes the Microflows template with that
 * model and records the file path, but only when the module has microflows. The model carries the
 * modeler version, module name, lower-cased package name, per-microflow data sorted by name, and a
 * flag for the IZenranixObject import. GetMicroflows is the single query for the module's
 * microflows, and each helper calls it again rather than sharing a list.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.CodeGeneration;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Versioning;
using IModelerVersionProvider = Zenranix.Modeler.Utility.IModelerVersionProvider;

namespace Zenranix.Modeler.JavaActions.CodeGeneration {
    [Service]
    internal class MicroflowProxyGenerator : IProxyGenerator {
        private readonly IFileSystem fileSystem;
        private readonly ITemplateWriter templateWriter;
        private readonly IModelerVersionProvider modelerVersionProvider;

        public MicroflowProxyGenerator(
            IFileSystem fileSystem,
            ITemplateWriter templateWriter,
            IModelerVersionProvider modelerVersionProvider
        ) {
            this.fileSystem = fileSystem;
            this.templateWriter = templateWriter;
            this.modelerVersionProvider = modelerVersionProvider;
        }

        public void Generate(IModule module, string proxiesDir, List<string> generatedFiles) {
            // The folder is created before the microflow check, so it exists even when no file is
            // written for this module.
            string microflowsDir = Path.Combine(proxiesDir, "microflows");
            fileSystem.CreateDirectory(microflowsDir);

            var model = BuildModuleData(module);
            // With no microflows the template is skipped and generatedFiles is left unchanged, so
            // callers see no Microflows.java for that module.
            if (GetMicroflows(module).Any()) {
                string microflows = Path.Combine(microflowsDir, "Microflows.java");
                templateWriter.WriteTemplate(microflows, model, Templates.Microflows);
                generatedFiles.Add(microflows);
            }
        }

        private object BuildModuleData(IModule module) {
            var microflows = BuildMicroflowModuleData(module);
            bool importIZenranixObject = ImportIZenranixObject(module);

            var result = new
            {
                ModelerVersion = modelerVersionProvider.GetNumericVersion().ToString(2),
                Name = module.Name,
                Package = module.Name.ToLowerInvariant(),
                Microflows = microflows,
                ImportIZenranixObject = importIZenranixObject
            };

            return result;
        }

        private static List<object> BuildMicroflowModuleData(IModule module) {
            var result = new List<object>();
            // Sorting by name gives the generated methods a stable order, whatever order the
            // module returns its documents in.
            var microflows = GetMicroflows(module).OrderBy(m => m.Name).ToList();
            foreach (var microflow in microflows) {
                var microflowParameters = microflow.GetParameters();
                // Select is deferred and never materialized, so HasParameters and every template
                // pass over Parameters re-run the projection and its GetJavaDataType calls. IsLast
                // marks only the final parameter: with three parameters, index 2 gives 2 + 1 == 3
                // == Count. NeedsCast covers object and list types, and NeedsInitialization covers
                // primitives that are not enumerations.
                var parameters = microflowParameters.Select((parameter, index) => new {
                    Type = CodeGenerationUtil.GetJavaDataType(microflow, parameter.Type, false, false),
                    ExternalType = (CodeGenerationUtil.GetJavaDataType(microflow, parameter.Type, true, false)),
                    Name = parameter.Name,
                    MethodArgumentName = parameter.Name.LowerCaseFirst(),
                    IsList = parameter.Type.IsList,
                    IsObject = parameter.Type.IsObject,
                    NeedsCast = parameter.Type.IsObject || parameter.Type.IsList,
                    NeedsInitialization = !parameter.Type.IsEnumeration && parameter.Type.IsPrimitive,
                    IsEnumeration = parameter.Type.IsEnumeration,
                    IsLast = (index + 1) == microflowParameters.Count
                });

                // The documentation lines are copied to an array so HasComments and
                // ModelerComments describe the same snapshot.
                var modelerComments = CodeGenerationUtil.GetDocumentationLines(microflow).ToArray();
                var microflowData = new {
                    Name = microflow.Name,
                    MethodArgumentName = microflow.Name.LowerCaseFirst(),
                    HasParameters = parameters.Any(),
                    Parameters = parameters,
                    ReturnType = CodeGenerationUtil.GetJavaDataType(microflow, microflow.ReturnType, false, true),
                    ReturnExternalType = CodeGenerationUtil.GetJavaDataType(microflow, microflow.ReturnType, false, false),
                    ExecuteReturnExternalType = CodeGenerationUtil.GetJavaDataType(
                        microflow, microflow.ReturnType, true, false
                    ),
                    IsVoid = microflow.ReturnType.IsVoid,
                    IsList = microflow.ReturnType.IsList,
                    IsObject = microflow.ReturnType.IsObject,
                    NeedsCast = microflow.ReturnType.IsObject || microflow.ReturnType.IsList,
                    NeedsInitialization = !microflow.ReturnType.IsEnumeration && microflow.ReturnType.IsPrimitive,
                    IsEnumeration = microflow.ReturnType.IsEnumeration,
                    HasComments = modelerComments.Any(),
                    ModelerComments = modelerComments
                };

                result.Add(microflowData);
            }
            return result;
        }

        /// <summary>
        /// Returns true when any microflow returns an Object or List, or any parameter is a List.
        /// Object parameters alone do not trigger it, so a module whose only microflow takes an
        /// object and returns a boolean gives false. Kind is checked here instead of the
        /// IsObject/IsList flags used elsewhere.
        /// </summary>
        private static bool ImportIZenranixObject(IModule module) {
            var microflows = GetMicroflows(module).ToList();
            if (microflows.Any(m => m.ReturnType.Kind == DataTypeKind.Object || m.ReturnType.Kind == DataTypeKind.List))
                return true;

            if (microflows.SelectMany(m => m.GetParameters()).Any(p => p.Type.Kind == DataTypeKind.List))
                return true;

            return false;
        }

        private static IEnumerable<IMicroflow> GetMicroflows(IModule module) {
            return module.GetDocuments<IMicroflow>(false);
        }
    }
}
