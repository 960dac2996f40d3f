/*
 * Writes one Java proxy source file for each enumeration document in a module, following the same
 * pattern as the entity proxies: a PLINQ query renders the Enumeration template to proxiesDir
 * under the enumeration name plus ".java", and the paths are appended to generatedFiles.
 * BuildEnumerationData supplies the "<module package>.proxies" namespace, the documentation lines,
 * the project's default language code and one entry per value with its caption id.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Zenranix.Modeler.CodeGeneration;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.JavaActions.CodeGeneration
{
    [Service]
    internal class EnumerationProxyGenerator : IProxyGenerator
    {
        private readonly ITemplateWriter templateWriter;

        public EnumerationProxyGenerator(ITemplateWriter templateWriter)
        {
            this.templateWriter = templateWriter;
        }

        public void Generate(IModule module, string proxiesDir, List<string> generatedFiles)
        {
            // The query is lazy and unordered, so the files are written during AddRange and the
            // paths may not follow document order.
            var result = module.GetDocuments<Enumeration>(false)
                .AsParallel()
                .Select(enumeration => this.WriteEnumeration(proxiesDir, enumeration));
            generatedFiles.AddRange(result);
        }

        private string WriteEnumeration(string proxiesDir, Enumeration enumeration)
        {
            string path = Path.Combine(proxiesDir, enumeration.Name + ".java");
            templateWriter.WriteTemplate(path, BuildEnumerationData(enumeration), Templates.Enumeration);
            return path;
        }

        private static object BuildEnumerationData(IEnumeration enumeration)
        {
            // Only the last value gets ";". With three values, the suffixes are ",", "," and ";".
            int valuesCount = enumeration.Values.Count();
            var documentationLines = CodeGenerationUtil.GetDocumentationLines(enumeration);
            return new
            {
                Namespace = CodeGenerationUtil.GetModulePackage(enumeration.GetModule()) + ".proxies",
                EnumerationName = enumeration.Name,
                AnyDocumentationLines = documentationLines.Any(),
                DocumentationLines = documentationLines,
                DefaultLanguageCode = enumeration.GetProject().Settings.LanguageSettings.DefaultLanguageCode,
                Values = enumeration.Values.Select((v, i) => new
                {
                    Name = v.Name,
                    CaptionId = v.CaptionText.ID,
                    Suffix = i < valuesCount - 1 ? "," : ";"
                })
            };
        }
    }
}
