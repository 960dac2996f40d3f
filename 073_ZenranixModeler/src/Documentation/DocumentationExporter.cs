/*
 * Writes project documentation to a file by rendering Nustache templates over a tree of anonymous
 * objects built from the project. Export loads the main template and four partial templates,
 * builds data for the app-store and user modules, and renders with a partial resolver and an HTML
 * encoder that keeps line breaks. The data tree holds lazy Select sequences, so most of the
 * project is read while the output is written, not before.
 */
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Utility;
using Nustache.Core;
using Template = Nustache.Core.Template;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Zenranix.Modeler.Documentation
{
    [Service]
    public class DocumentationExporter : IDocumentationExporter
    {
        public void Export(IProject project, string filePath)
        {
            // Nustache calls this encoder for escaped values, so multi-line documentation shows as
            // separate lines in HTML.
            var renderOptions = new RenderContextBehaviour { HtmlEncoder = HtmlEncode };

            var templates = new Dictionary<string, Template>
            {
                { "DomainModel", CreateTemplate("DomainModel", Templates.DomainModel) },
                { "Enumerations", CreateTemplate("Enumerations", Templates.Enumerations) },
                { "Microflows", CreateTemplate("Microflows", Templates.Microflows) },
                { "Microflow", CreateTemplate("Microflow", Templates.Microflow) },
            };

            using (var writer = new StreamWriter(filePath, false))
            {
                // Partials are looked up by name in the dictionary, so a template naming any
                // partial other than the four keys throws KeyNotFoundException during rendering.
                // The writer opens with append false, so an existing file is overwritten.
                CreateTemplate("Main", Templates.Main).Render(BuildProjectData(project), writer, name => templates[name], renderOptions);
            }
        }

        private string HtmlEncode(string text)
        {
            // Splits on CRLF or LF, encodes each line and joins them with <br/>; for example
            // "a\r\nb<c" becomes "a<br/>b&lt;c". An empty text gives one empty line, hence an
            // empty result.
            return text.Split(new[] { "\r\n", "\n" }, StringSplitOptions.None).Select(line => Nustache.Core.Encoders.HtmlEncode.Invoke(line)).Separated("<br/>");
        }

        private static Template CreateTemplate(string name, string templateText)
        {
            var template = new Template(name);
            template.Load(new StringReader(templateText));
            return template;
        }

        private object BuildProjectData(IProject project)
        {
            return new
            {
                ProjectName = project.Name,
                Modules = project.GetModules(ModuleCategory.AppStoreAndUser).Select(BuildModuleData)
            };
        }

        private static object BuildModuleData(IModule module)
        {
            // Each document list is materialized once, so the Has flags and the rendered items
            // come from the same sorted list.
            var enumerations = module.GetDocuments<Enumeration>().OrderBy(m => m.Name).ToList();
            var microflows = module.GetDocuments<Microflow>().OrderBy(m => m.Name).ToList();
            // Rules get the same data shape as microflows, under the key Microflows, so one
            // partial can render both.
            var rules = module.GetDocuments<Rule>().OrderBy(m => m.Name).ToList();

            // The Has flags let templates skip empty sections; each section Id comes from
            // GuidUtil.Create with the module ID and the section name, so every module has its
            // own.
            return new
            {
                ModuleId = module.ID,
                ModuleName = module.Name,
                DomainModel = BuildDomainModelData(module.DomainModel),
                HasEnumerations = enumerations.Any(),
                Enumerations = new
                {
                    Id = GuidUtil.Create(module.ID, "Enumerations"),
                    Enumerations = enumerations.Select(BuildEnumerationData)
                },
                HasMicroflows = microflows.Any(),
                Microflows = new
                {
                    Id = GuidUtil.Create(module.ID, "Microflows"),
                    Caption = Description.Type(typeof(Microflow)),
                    Microflows = microflows.Select(BuildMicroflowData)
                },
                HasRules = rules.Any(),
                Rules = new
                {
                    Id = GuidUtil.Create(module.ID, "Rules"),
                    Caption = Description.Type(typeof(Rule)),
                    Microflows = rules.Select(BuildMicroflowData)
                }
            };
        }

        private static object BuildDomainModelData(IDomainModel domainModel)
        {
            return new
            {
                Id = domainModel.ID,
                Documentation = domainModel.Documentation,
                HasEntities = domainModel.Entities.Any(),
                Entities = domainModel.Entities.OrderBy(e => e.Name).Select(BuildEntityData)
            };
        }

        private static object BuildEntityData(IEntity e)
        {
            // Attributes keep their model order, while associations below are sorted by name.
            var attributes = e.Attributes.ToList();
            var associations = e.GetAssociations(false);

            // GeneralizationParent and Enumeration fall back to an empty string; the enumeration
            // ID appears only when the attribute type is an enumeration type whose ID resolves,
            // relative to the entity, to a storage object. DefaultValue is null unless the
            // attribute value is a StoredValue.
            return new
            {
                Id = e.ID,
                Name = e.Name,
                GeneralizationParent = e.GeneralizationBase.GeneralizationId?.ToString() ?? "",
                Documentation = e.Documentation,
                HasAttributes = attributes.Any(),
                Attributes = attributes.Select(a => new
                {
                    Name = a.Name,
                    Type = a.Type.ToString(),
                    Enumeration = (((a.Type as EnumerationAttributeType)?.EnumerationId)?.Resolve<IEnumeration>(e) as IStorageObject)?.ID.ToString() ?? "",
                    DefaultValue = (a.Value as StoredValue)?.DefaultValue,
                    Documentation = a.Documentation
                }),
                HasAssociations = associations.Any(),
                Associations = associations.OrderBy(a => a.Name).Select(a => new
                {
                    Name = a.Name,
                    Target = a.OtherSideIdentifier(e),
                    Multiplicity = GetMultiplicity(a),
                    Documentation = a.Documentation
                })
            };
        }

        /// <summary>
        /// Type is checked before owner: any reference set is many-to-many whatever its owner; a
        /// plain reference with the default owner is one-to-many, and with any other owner
        /// one-to-one.
        /// </summary>
        private static string GetMultiplicity(IAssociation association)
        {
            if (association.Type == AssociationType.ReferenceSet)
            {
                return "Many-to-many";
            }
            else if (association.Owner == AssociationOwner.Default)
            {
                return "One-to-many";
            }

            return "One-to-one";
        }

        private static object BuildEnumerationData(Enumeration enumeration)
        {
            // Captions come from the project's default language; a value with no caption item in
            // that language shows "(no caption)".
            var languageCode = enumeration.GetProject().Settings.LanguageSettings.DefaultLanguageCode;

            return new
            {
                Id = enumeration.ID,
                Name = enumeration.Name,
                HasValues = enumeration.Values.Any(),
                Values = enumeration.Values.Select(v => new
                {
                    Name = v.Name,
                    Caption = v.CaptionText.Items.FirstOrDefault(i => i.LanguageCode == languageCode)?.Text ?? "(no caption)"
                })
            };
        }

        /// <summary>
        /// Shared by microflows and rules; the two headers come from Description.Type with false
        /// for parameters and true for the return part.
        /// </summary>
        private static object BuildMicroflowData(MicroflowBase microflow)
        {
            // Parameters are sorted by name, not by declaration order.
            var parameters = microflow.GetParameters().OrderBy(p => p.Name).ToList();

            return new
            {
                Id = microflow.ID,
                Name = microflow.Name,
                ParametersHeader = Description.Type(microflow, false),
                ReturnsHeader = Description.Type(microflow, true),
                Documentation = microflow.Documentation,
                HasParameters = parameters.Any(),
                Parameters = parameters.Select(p => new
                {
                    Name = p.Name,
                    Type = p.Type,
                    Documentation = p.Documentation
                }),
                ReturnType = microflow.ReturnType
            };
        }
    }
}
