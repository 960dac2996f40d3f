/*
 * Writes enrichment JSON for a microflow into a shared document's export. Each object with a
 * caption, variable information or an action image gets an entry keyed by its base64-encoded ID,
 * and each flow reporting a problem gets an error entry. Documents that are not microflows produce
 * nothing. The writer must already be inside an open JSON object, because every entry is written
 * as a property name followed by an object.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Sharing.Export;
using Zenranix.Modeler.Utility;
using Newtonsoft.Json;

namespace Zenranix.Modeler.Microflows
{
    [Service]
    internal class MicroflowEnrichmentDataProvider : IEnrichmentDataProvider
    {
        public void WriteData(JsonWriter writer, INamedDocument document)
        {
            var microflow = document as IMicroflow;
            // Any other document type returns at once, so this provider can be called for every
            // shared document.
            if (microflow == null)
                return;

            // enrich all objects
            foreach (var obj in microflow.GetAll<IMicroflowObject>())
            {
                HandleMicroflowObject(writer, obj, microflow);
            }

            // find flows that are not valid
            foreach (var flow in microflow.Flows)
            {
                HandleMicroflowFlow(writer, flow);
            }
        }

        private static void HandleMicroflowObject(JsonWriter writer, IMicroflowObject obj, IMicroflow microflow)
        {
            string caption = null;
            string variableName = null;
            string variableType = null;

            var withCaption = obj as IHasMultilineCaption;
            if (withCaption != null)
                caption = withCaption.Caption;

            var variableAssignment = obj as IVariableSource;
            var maybeVariableAssignment = obj as IMaybeVariableSource;
            var endActivity = obj as IEndEvent;

            // The maybe-variable check comes first, so an object implementing both variable
            // interfaces reports only through Variable, and an unset Variable leaves both fields
            // null.
            if (maybeVariableAssignment != null)
            {
                if (maybeVariableAssignment.Variable != null)
                {
                    variableName = maybeVariableAssignment.Variable.Name;
                    variableType = maybeVariableAssignment.Variable.DataType.ToString(includeEntity: false);
                }
            }
            else if (variableAssignment != null)
            {
                variableName = variableAssignment.VariableName;
                variableType = variableAssignment.VariableDataType.ToString(includeEntity: false);
            }
            else if (endActivity != null)
            {
                variableName = endActivity.GetExpressionSummary();
                variableType = microflow.ReturnType.ToString(includeEntity: false);
            }

            var actionActivity = obj as IActionActivity;

            bool hasCaption = !string.IsNullOrEmpty(caption);
            bool hasVariableName = !string.IsNullOrEmpty(variableName);
            bool hasVariableType = !string.IsNullOrEmpty(variableType);
            bool hasImage = actionActivity != null && actionActivity.Action != null && actionActivity.Action.Image != null;

            // Objects with nothing to report write no entry at all; an empty string counts as
            // nothing.
            if (hasCaption || hasVariableName || hasVariableType || hasImage)
            {
                // The key is the base64 of the Guid's 16 bytes, which is 24 characters with
                // padding, the same key form that EnrichmentUtil writes.
                writer.WritePropertyName(Convert.ToBase64String(obj.ID.ToByteArray()));
                writer.WriteStartObject();
                if (hasCaption)
                    writer.WriteProperty("caption", caption);
                if (hasVariableName)
                    writer.WriteProperty("variableName", variableName);
                if (hasVariableType)
                    writer.WriteProperty("variableType", variableType);
                if (hasImage)
                    WriteImage(writer, actionActivity.Action.Image);
                writer.WriteEndObject();
            }
        }

        private static void HandleMicroflowFlow(JsonWriter writer, IFlow flow)
        {
            // Only flows whose GetFlowProblem has a value are written; valid flows add nothing.
            if (flow.GetFlowProblem().HasValue)
            {
                writer.WritePropertyName(Convert.ToBase64String(flow.ID.ToByteArray()));
                writer.WriteStartObject();
                writer.WriteProperty("error", true);
                writer.WriteEndObject();
            }
        }

        private static void WriteImage(JsonWriter writer, System.Drawing.Image image)
        {
            var converter = new System.Drawing.ImageConverter();
            // ImageConverter turns the image into bytes; when that gives null the image property
            // is left out while the enclosing object is still closed by the caller.
            var imageBytes = (byte[])converter.ConvertTo(image, typeof(byte[]));
            if (imageBytes != null)
                writer.WriteProperty("image", Convert.ToBase64String(imageBytes));
        }
    }
}
