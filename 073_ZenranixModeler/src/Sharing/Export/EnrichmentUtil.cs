/*
 * Static helpers that each write one enrichment entry, keyed by the base64 of an action's Guid,
 * for either a data type or an image; callers must be inside an open JSON object.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;
using Newtonsoft.Json;

namespace Zenranix.Modeler.Sharing.Export
{
    public class EnrichmentUtil
    {
        public static void WriteType(JsonWriter writer, Guid actionID, DataType type)
        {
            writer.WritePropertyName(Convert.ToBase64String(actionID.ToByteArray()));
            writer.WriteStartObject();
            // The type is written in the form returned by ToStorage.
            writer.WriteProperty("type", type.ToStorage());
            writer.WriteEndObject();
        }

        public static void WriteImage(JsonWriter writer, Guid actionID, System.Drawing.Image image)
        {
            var converter = new System.Drawing.ImageConverter();
            var imageBytes = (byte[])converter.ConvertTo(image, typeof(byte[]));
            // When the image cannot be converted to bytes, no property name is written, so no
            // half-written entry is left behind.
            if (imageBytes == null)
                return;

            writer.WritePropertyName(Convert.ToBase64String(actionID.ToByteArray()));
            writer.WriteStartObject();
            writer.WriteProperty("image", Convert.ToBase64String(imageBytes));
            writer.WriteEndObject();
        }
    }
}
