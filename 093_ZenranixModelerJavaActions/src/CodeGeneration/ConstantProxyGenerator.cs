/*
 * Writes a Java proxy file listing the module's constants. Generate always creates a "constants"
 * folder under proxiesDir. It then builds template data from the module's constants in name order.
 * It writes Constants.java from that data and adds the path to generatedFiles only when the module
 * has at least one constant.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Zenranix.Modeler.Constants;
using Zenranix.Modeler.CodeGeneration;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.JavaActions.CodeGeneration
{
	[Service]
	internal class ConstantProxyGenerator : IProxyGenerator
	{
		private readonly IFileSystem fileSystem;
		private readonly ITemplateWriter templateWriter;

		public ConstantProxyGenerator(IFileSystem fileSystem, ITemplateWriter templateWriter)
		{
			this.fileSystem = fileSystem;
			this.templateWriter = templateWriter;
		}

		public void Generate(IModule module, string proxiesDir, List<string> generatedFiles)
		{
			string javaActionsDir = Path.Combine(proxiesDir, "constants");
			// The folder is created before the constant check, so it exists even when no file is
			// written.
			fileSystem.CreateDirectory(javaActionsDir);

			var data = BuildModuleData(module);

			// A module with no constants writes nothing and leaves generatedFiles unchanged,
			// although the data above was still built.
			if (GetConstants(module).Any())
			{
				var filePath = Path.Combine(javaActionsDir, "Constants.java");
				templateWriter.WriteTemplate(filePath, data, Templates.Constants);
				generatedFiles.Add(filePath);
			}
		}

		private object BuildModuleData(IModule module)
		{
			var constantsData = new List<object>();

			// Sorting by name keeps the output order stable; two constants named "B" and "A" are
			// written as A, then B.
			foreach (var constant in GetConstants(module).OrderBy(m => m.Name).ToList())
			{
				var documentationLines = CodeGenerationUtil.GetDocumentationLines(constant);

				// ConstantType and ConstantValueType come from the same GetJavaDataType call and
				// differ only in its last argument.
				constantsData.Add(new
				{
					ConstantName = constant.Name,
					ConstantType = CodeGenerationUtil.GetJavaDataType(constant, constant.DataType, false, true),
					ConstantValueType = CodeGenerationUtil.GetJavaDataType(constant, constant.DataType, false,
						false),
					HasDocumentation = documentationLines.Any(),
					DocumentationLines = documentationLines
				});
			}

			return new
			{
				ModuleName = module.Name,
				ModulePrefix = module.Name.ToLowerInvariant(),
				Constants = constantsData
			};
		}

		private static IEnumerable<IConstant> GetConstants(IModule module)
		{
			return module.GetDocuments<IConstant>();
		}
	}
}
