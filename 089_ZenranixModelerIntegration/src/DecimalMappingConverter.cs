/*
 * Offers, and on request carries out, a fix for mapping documents where Decimal values map to
 * Float attributes. AddTask registers a deferred action whose label comes from getMessage. When
 * that action runs, ConvertDecimalMapping opens the document for editing and can regenerate its
 * mapping elements from the schema. It can also find or create a converter microflow in the
 * document's module and assign it to every matching value mapping. The DOCUMENTATION text marks
 * generated microflows, so later runs reuse one instead of creating another.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Plugins;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Integration
{
    public static class DecimalMappingConverter
    {
        /// <summary>
        /// Must stay identical to the text GenerateConverterMicroflow writes, because
        /// GetExistingConverterMicroflow recognises generated microflows by exact comparison with
        /// it.
        /// </summary>
        private const string DOCUMENTATION = "This microflow has been generated when converting to Modeler version 5.14. It is used to convert decimals to floats in mapping documents.";

        public static void AddTask(TaskRegistry registry, IMappingDocument mappingDocument, bool updateMapping, bool useConverterMicroflows)
        {
            string message = getMessage(updateMapping, useConverterMicroflows);

            // Nothing is changed here; the conversion runs only when the registered action is
            // invoked, using the flag values captured by the delegate.
            Result<Action> action = Zenranix.Modeler.Utility.Result.Success<Action>(delegate
            {
                ConvertDecimalMapping(mappingDocument, updateMapping, useConverterMicroflows);
            });
            registry.RegisterAction(message, action, "");
        }

        private static string getMessage(bool updateMapping, bool useConverterMicroflows)
        {
            if (updateMapping && useConverterMicroflows)
            {
                return "Resolve by updating from schema, and use decimal conversion microflows";
            }
            if (updateMapping)
            {
                return "Resolve by updating from schema";
            }
            if (useConverterMicroflows)
            {
                return "Resolve by using decimal conversion microflows";
            }
            // With both flags false the label is empty, yet the action is still registered, and
            // running it would only call Edit.
            return string.Empty;
        }

        private static void ConvertDecimalMapping(IMappingDocument mappingDocument, bool updateMapping, bool useConverterMicroflows)
        {
            mappingDocument.Edit();

            // The update runs before converters are assigned, so value mapping elements it creates
            // are included in SetConverterMicroflow's query.
            if (updateMapping)
            {
                UpdateMapping(mappingDocument);
            }

            if (useConverterMicroflows)
            {
                IModule module = mappingDocument.GetModule();
                // An existing generated microflow is reused, so repeated conversions in one module
                // share a single converter.
                IMicroflow microflow = GetExistingConverterMicroflow(module);
                if (microflow == null)
                {
                    microflow = GenerateConverterMicroflow(module);
                }

                SetConverterMicroflow(mappingDocument, microflow);
            }
        }

        private static void UpdateMapping(IMappingDocument mappingDocument)
        {
            // Wrapped in one undo step, so regenerating the mapping elements can be undone as a
            // unit.
            UndoManager.Do(mappingDocument, "update mapping from schema", () =>
            {
                ElementNode rootNode = mappingDocument.GetRootElementNode(true);
                MappingElementGenerator generator = new MappingElementGenerator(mappingDocument);
                generator.CreateMappingElements(rootNode);
            });
        }

        public static IMicroflow GetExistingConverterMicroflow(IModule module)
        {
            // The prefix match also finds microflows that GetUniqueDocumentName gave a longer
            // name; the first one passing every check below is returned, otherwise null.
            foreach (IMicroflow microflow in module.GetDocuments().OfType<IMicroflow>().Where(
                m => m.Name.StartsWith("DecimalToFloatConverter")))
            {
                IList<IMicroflowParameter> parameters = microflow.GetParameters();
                if (parameters.Count == 1	// only one parameter
                    && parameters[0].Name == "Decimal"	// named 'Decimal'
                    && parameters[0].Type == DataType.Decimal	// of type Decimal
                    && microflow.ReturnType == DataType.Float	// returning a Float
                    && microflow.Documentation == DOCUMENTATION)
                {
                    return microflow;
                }
            }

            return null;
        }

        public static IMicroflow GenerateConverterMicroflow(IModule module)
        {
            // The unique name avoids clashing with an existing document, for example a user
            // microflow already called DecimalToFloatConverter.
            string name = module.GetUniqueDocumentName(PluginBase<DocumentTypeRegistry>.Instance.Get<Microflow>(),
                "DecimalToFloatConverter");

            Microflow microflow = new Microflow(module, name);
            microflow.Init();

            MicroflowParameter parameter =
                    new MicroflowParameter(microflow.ObjectCollection, Point.Empty, "Decimal", DataType.Decimal);
            microflow.ObjectCollection.AddMicroflowObject(parameter);

            microflow.ReturnType = DataType.Float;
            // Relies on Init having created an end event, since First throws
            // InvalidOperationException if none exists; the return expression converts the
            // parameter $Decimal to a Float.
            microflow.ObjectCollection.Objects.OfType<EndEvent>().First().ReturnValue =
                MicroflowExpression.FromString("toFloat($Decimal)");

            microflow.Documentation = DOCUMENTATION;

            module.AddDocument(microflow, true, true);

            Zenranix.Modeler.Projects.Postprocessing.Postprocessor.PostprocessElementTreeStatic(microflow);
            return microflow;
        }

        private static void SetConverterMicroflow(IMappingDocument mappingDocument, IMicroflow microflow)
        {
            IEnumerable<IValueMappingElement> mappings = mappingDocument.GetAllStorageObjects<IValueMappingElement>()
                .Where(v => v.PrimitiveType == PrimitiveType.Decimal) // Decimal value mapping
                .Where(v => v.Attribute != null && v.Attribute.Type.GetDataType() == DataType.Float) // on a Float attribute
                .Where(v => v.Converter == null); // without a converter microflow

            List<string> changedMappings = new List<string>();
            foreach (IValueMappingElement valueMappingElement in mappings)
            {
                valueMappingElement.Converter = microflow;
                string description = string.Format("Element '{0}'", valueMappingElement.Path);
                changedMappings.Add(description);
            }

            // Logs one info entry listing each changed element path, one per line, and logs
            // nothing when no mapping matched.
            if (changedMappings.Any())
            {
                string title = string.Format("Conversion microflow '{0}' has been added to the following mapping elements (See details): ", microflow.Identifier);
                string details = string.Join("\r\n", changedMappings);
                Log.Info(title, details);
            }
        }
    }
}
