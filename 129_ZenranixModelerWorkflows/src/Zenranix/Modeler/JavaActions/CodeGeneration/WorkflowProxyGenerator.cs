/*
 * Generates one Java proxy file per module listing that module's workflows. Generate collects the
 * module's workflows sorted by name and stops early if there are none. Otherwise it creates a
 * workflows subdirectory under the proxies directory and builds anonymous template data: the
 * module name, its lowercase form, and one entry per workflow. It renders the Workflows template
 * into Workflows.java and records that path in the caller's generatedFiles list.
 */
using Zenranix.Common.Util;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.CodeGeneration;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Workflows.JavaProxy;
using Zenranix.Modeler.Workflows.Model;
using System.IO;
using System.Linq;
using System.Collections.Generic;

namespace Zenranix.Modeler.JavaActions.CodeGeneration
{
	[Service]
	internal class WorkflowProxyGenerator: IProxyGenerator
	{
		private const string WORKFLOWS_DIRECTORY_NAME = "workflows";
		
		private const string WORKFLOWS_PROXIES_CLASS_NAME = "Workflows";

		private readonly IFileSystem fileSystem;
		private readonly ITemplateWriter templateWriter;

		public WorkflowProxyGenerator(IFileSystem fileSystem, ITemplateWriter templateWriter)
		{
			this.fileSystem = fileSystem;
			this.templateWriter = templateWriter;
		}

		public void Generate(IModule module, string proxiesDir, List<string> generatedFiles)
		{
			List<Workflow> workflows = GetWorkflows(module);
			// With no workflows, neither the directory nor the file is created, and nothing is
			// added to generatedFiles.
			if (!workflows.Any())
			{
				return;
			}

			string directory = Path.Combine(proxiesDir, WORKFLOWS_DIRECTORY_NAME);
			fileSystem.CreateDirectory(directory);

			var moduleData = BuildModuleData(module, workflows);

			var filename = Path.Combine(directory, $"{WORKFLOWS_PROXIES_CLASS_NAME}.java");

			templateWriter.WriteTemplate(filename, moduleData, Workflows.JavaProxy.Templates.Workflows);
			generatedFiles.Add(filename);
		}

		private object BuildModuleData(IModule module, List<Workflow> workflows)
		{
			var moduleName = module.Name;
			// Lowercasing gives a code-safe name, so a module called MyModule becomes mymodule.
			var codeSafeModuleName = moduleName.ToLowerInvariant();
			var workflowModuleData = BuildWorkflowModuleData(module, workflows);

			return new { ModuleName = moduleName, CodeSafeModuleName = codeSafeModuleName, Workflows = workflowModuleData };
		}

		private static List<object> BuildWorkflowModuleData(IModule module, List<Workflow> workflows)
		{
			var data = new List<object>();
			foreach (Workflow workflow in workflows)
			{
				var documentation = CodeGenerationUtil.GetDocumentationLines(workflow);
				var workflowData = new {
					JavaActionName = workflow.Name.LowerCaseFirst(),
					OriginalName = workflow.Name,
					HasDocumentation = documentation.Any(),
					DocumentationLines = documentation
				};
				data.Add(workflowData);
			}
			return data;
		}

		private static List<Workflow> GetWorkflows(IModule module)
		{
			// Sorting by name keeps the order of entries in the generated file stable between
			// runs.
			return FolderUtil.GetDocuments<Workflow>(module).OrderBy(m => m.Name).ToList();
		}
	}
}
