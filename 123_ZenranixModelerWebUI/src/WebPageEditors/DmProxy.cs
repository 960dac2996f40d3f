/*
 * Connects a web page editor to one form. It reports the form's id, maps an element id chosen in
 * the editor to a view of either the form or one of its widgets and hands that view to the
 * selection callback, and builds a JSON array holding project, module and form records. The public
 * methods are marked as used implicitly.
 */
using System;
using System.IO;
using Zenranix.Modeler.FormEditorControls;
using Zenranix.Modeler.WebUI.Forms.Documents.Bases;
using Zenranix.Modeler.Plugins;
using Newtonsoft.Json;

namespace Zenranix.Modeler.WebUI.WebPageEditors
{
    class DmProxy
    {
        private readonly FormBase form;
        /// <summary>
        /// Receives each view to be selected.
        /// </summary>
        private readonly Action<IView> setSelection;

        public DmProxy(FormBase form, Action<IView> setSelection)
        {
            this.form = form;
            this.setSelection = setSelection;
        }

        [Zenranix.Common.UsedImplicitly]
        public string GetCurrentFormId()
        {
            return form.ID.ToString();
        }

        [Zenranix.Common.UsedImplicitly]
        public void OnSelectElement(string objectIdStr)
        {
            // Guid.Parse throws on a null or badly formatted string.
            var objectId = Guid.Parse(objectIdStr);
            // The form's own id selects the whole form instead of searching its widgets.
            if (objectId == form.ID)
            {
                SelectForm();
                return;
            }

            var element = Storage.StorageUtil.Find<Forms.Widgets.Widget>(form, o => o.ID == objectId);
            var itemView = Forms.Common.WidgetTypeRegistry.Instance.CreateView(null, element);
            setSelection(itemView);
        }

        private void SelectForm()
        {
            setSelection(FormView.CreateView(null, form, null, null, new ViewState(), false));
        }

        [Zenranix.Common.UsedImplicitly]
        public string GetModelJson()
        {
            // The project is its own container, and the module sits under it as "modules". For ids
            // P and M, the array is [project P, module M in P, form].
            var projectId = form.GetProject().ID;
            var moduleId = form.GetModule().ID;

            // Doubled braces and quotes produce literal ones. The ids and the form JSON are
            // inserted without escaping.
            return $@"[
                {{
                    ""$ID"": ""{projectId}"",
                    ""$Type"": ""Projects$Project"",
                    ""containerId"": ""{projectId}"",
                    ""containmentName"": """",
                    ""contents"": {{
                        ""isSystemProject"": false
                    }}
                }},
                {{
                    ""$ID"": ""{moduleId}"",
                    ""$Type"": ""Projects$Module"",
                    ""containerId"": ""{projectId}"",
                    ""containmentName"": ""modules"",
                    ""contents"": {{
                      ""sortIndex"": 0,
                      ""fromAppStore"": false,
                      ""appStoreGuid"": """",
                      ""appStoreVersionGuid"": """",
                      ""appStoreVersion"": """",
                      ""name"": ""Layouts""
                    }}
                }},
                {GetFormJson()}
            ]";
        }

        private string GetFormJson()
        {
            var writer = new StringWriter();
            // The JSON writer is disposed before ToString, so everything it wrote is in the
            // StringWriter.
            using (var jsonWriter = new JsonTextWriter(writer))
            {
                form.WriteSdkObject(Storage.Database.TypeCache, jsonWriter);
            }
            return writer.ToString();
        }
    }
}
