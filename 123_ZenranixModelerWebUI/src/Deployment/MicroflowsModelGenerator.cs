/*
 * Gathers the microflows that forms, menus, the navigation document and nanoflow call activities
 * refer to, runs the analyzer over them and saves the result as one JSON object in
 * model/microflows.json under the deployment directory. Generate opens the root object,
 * WriteMicroflows fills it through WriteParameterUsage, and the text is saved after the JSON
 * writer closes.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Documents.Bases;
using Zenranix.Modeler.WebUI.Forms.MicroflowSettingss;
using Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets;
using Zenranix.Modeler.WebUI.Menus;
using Zenranix.Modeler.WebUI.MicroflowAnalysis;
using Newtonsoft.Json;

namespace Zenranix.Modeler.WebUI.Deployment;

[Service]
internal partial class MicroflowsModelGenerator : IMicroflowsModelGenerator
{
	private readonly IMicroflowAnalyzer microflowAnalyzer;
	private readonly IFileSystem fileSystem;

	public MicroflowsModelGenerator(IMicroflowAnalyzer microflowAnalyzer, IFileSystem fileSystem)
	{
		this.microflowAnalyzer = microflowAnalyzer;
		this.fileSystem = fileSystem;
	}

	public void Generate(IProject project)
	{
		using StringWriter stringWriter = new StringWriter();
		using (JsonWriter jsonWriter = new JsonTextWriter(stringWriter))
		{
			jsonWriter.WriteStartObject();
			WriteMicroflows(project, jsonWriter);
			jsonWriter.WriteEndObject();
		}
		// By now the JSON writer's using block has ended, so its buffered output and the closing
		// brace are in the string.
		string path = Path.Combine(project.DeploymentDir, "model", "microflows.json");
		fileSystem.WriteAllText(path, stringWriter.ToString());
	}

	private void WriteMicroflows(IProject project, JsonWriter writer)
	{
		// Apply hands the resolved list to microflowAnalyzer.Analyze, and each usage it returns is
		// written in order into the open root object.
		ObjectUtil.Apply<List<IMicroflow>, IEnumerable<MicroflowParameterUsage>>(
			ProjectUtil.GetDocuments<FormBase>(project).OfType<IDocument>()
				.Concat(ProjectUtil.GetDocuments<MenuDocument>(project))
				.Append(Projects.ProjectUtil.GetNavigation(project))
				.SelectMany(delegate(IDocument doc)
				{
					IEnumerable<MicroflowIdentifier> second = doc.GetAllStorageObjects<WidgetValue>()
						.Select((WidgetValue wv) => wv.MicroflowId);
					return doc.GetAllStorageObjects<MicroflowSettings>().Select((MicroflowSettings ms) => ms.MicroflowId).Concat(second);
				})
				.Concat(ProjectUtil.GetDocuments<Nanoflow>(project).SelectMany((Nanoflow nf) => nf.GetAllStorageObjects<MicroflowCall>().Select((MicroflowCall call) => call.MicroflowId)))
				.Where((MicroflowIdentifier id) => id != null)
				.Distinct()
				.Select((MicroflowIdentifier id) => IdentifierUtil.Resolve<IMicroflow>(id, project))
				.ToList(),
			microflowAnalyzer.Analyze)
			.ForEach((MicroflowParameterUsage usage) => WriteParameterUsage(usage, writer));
	}

	/// <summary>
	/// The pair goes out as a two-item array, association full name first and source entity full
	/// name second.
	/// </summary>
	private static void WriteDirectedAssociation(JsonWriter writer, DirectedAssociation directedAssociation)
	{
		writer.WriteStartArray();
		writer.WriteValue(directedAssociation.AssociationId.FullName);
		writer.WriteValue(directedAssociation.FromEntityId.FullName);
		writer.WriteEndArray();
	}
}
