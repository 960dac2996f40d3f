using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using Newtonsoft.Json;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Widgets;

namespace Zenranix.Modeler.WebUI.Forms.Exporter
{
    /// <summary>
    /// Writes the widgets of a form as the web client's HTML: one element per widget carrying its
    /// export id, client widget type and configuration (JSON) as data attributes.
    /// </summary>
    public class FormWriter : IFormWriter
    {
        public FormWriter(XmlTextWriter writer, string languageCode)
        {
            Writer = writer;
            LanguageCode = languageCode;
        }

        public XmlTextWriter Writer { get; }

        /// <summary>
        /// The language the texts of the form are written in.
        /// </summary>
        public string LanguageCode { get; }

        /// <summary>
        /// The JSON object the given code writes, as text.
        /// </summary>
        public static string GetWidgetProperties(Action<JsonWriter> writeProperties)
        {
            using (var stringWriter = new StringWriter())
            using (var jsonWriter = new JsonTextWriter(stringWriter))
            {
                jsonWriter.WriteStartObject();
                writeProperties(jsonWriter);
                jsonWriter.WriteEndObject();
                jsonWriter.Flush();
                return stringWriter.ToString();
            }
        }

        public void WriteWidget(IWriteWidget widget, IWebExportContext context)
        {
            widget.WriteWidget(this, context);
        }

        public string GetExportID(IExportContext context, Guid id)
        {
            return id.ToString();
        }

        public void WriteWidgetStartElement(IExportContext context, IDocumentObject documentObject, string widgetType, string widgetConfig = "", string clazz = "", string style = "",
            int tabIndex = -100, IEnumerable<UserRoleIdentifier> roles = null, bool needsNamedUser = false, string tag = "div", string subcomponentName = null)
        {
            Writer.WriteStartElement(tag);
            Writer.WriteAttributeString("data-zenranix-id", context.GetExportID(documentObject, subcomponentName));
            WriteWidgetAttributes(widgetType, widgetConfig, clazz, style, tabIndex, roles, needsNamedUser);
        }

        /// <summary>
        /// The same for a part of a widget that has an id of its own (a control inside a labeled
        /// widget).
        /// </summary>
        public void WriteWidgetStartElement(IExportContext context, Guid id, string widgetType, string widgetConfig = "", string clazz = "", string style = "",
            int tabIndex = -100, IEnumerable<UserRoleIdentifier> roles = null, string tag = "div")
        {
            Writer.WriteStartElement(tag);
            Writer.WriteAttributeString("data-zenranix-id", GetExportID(context, id));
            WriteWidgetAttributes(widgetType, widgetConfig, clazz, style, tabIndex, roles, false);
        }

        private void WriteWidgetAttributes(string widgetType, string widgetConfig, string clazz, string style, int tabIndex, IEnumerable<UserRoleIdentifier> roles, bool needsNamedUser)
        {
            Writer.WriteAttributeString("data-zenranix-type", widgetType);
            if (!string.IsNullOrEmpty(widgetConfig))
                Writer.WriteAttributeString("data-zenranix-props", widgetConfig);
            if (!string.IsNullOrWhiteSpace(clazz))
                Writer.WriteAttributeString("class", clazz.Trim());
            if (!string.IsNullOrWhiteSpace(style))
                Writer.WriteAttributeString("style", style.Trim());
            // -100 means that no tab index is given.
            if (tabIndex != -100)
                Writer.WriteAttributeString("tabindex", tabIndex.ToString());
            if (roles != null)
                Writer.WriteAttributeString("data-zenranix-roles", string.Join(",", roles.Select(role => role.ToString())));
            if (needsNamedUser)
                Writer.WriteAttributeString("data-zenranix-named-user", "true");
        }

        public void WriteWidgetEndElement()
        {
            Writer.WriteEndElement();
        }

        /// <summary>
        /// A template of a widget (e.g. the master or detail of a master-detail) that the client
        /// instantiates itself.
        /// </summary>
        public void WriteTemplate(IExportContext context, Widget widget, string templateName, Action writeContent)
        {
            Writer.WriteStartElement("script");
            Writer.WriteAttributeString("type", "text/template");
            Writer.WriteAttributeString("data-zenranix-template-for", context.GetExportID(widget));
            Writer.WriteAttributeString("data-zenranix-template-name", templateName);
            writeContent();
            Writer.WriteEndElement();
        }
    }
}
