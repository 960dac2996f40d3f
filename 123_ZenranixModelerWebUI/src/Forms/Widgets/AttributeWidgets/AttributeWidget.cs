/*
 * Base for labeled widgets that are bound to an attribute path. The path is stored undo-aware,
 * checked against the subclass's path configuration relative to the enclosing entity, and exported
 * to the client relative to that same entity. Setting AttributePath runs inside one undoable
 * property change that also calls OnSetAttributePath, so side effects such as showing the label
 * are undone together with the path. A missing or rejected path is reported as a problem, and the
 * path is also recorded as a usage.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.WebUI.Projects;
using Newtonsoft.Json;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets
{
    [ModelClass("Forms", "AttributeWidget")]
    public abstract class AttributeWidget : LabeledWidget, IHaveAttributePath
    {
        /// <summary>
        /// Backing store for the path. It starts as null, and all reads and writes go through
        /// DbAttributePath.
        /// </summary>
        private readonly UndoAware<AttributePath> _attributePath;

        protected AttributeWidget(IWidgetContainer container) :
            base(container)
        {
            _attributePath = new UndoAware<AttributePath>(this, null);
        }

        /// <summary>
        /// The condition settings of models saved before conditional editability settings; read
        /// once by the conversion that turns them into ConditionalEditabilitySettings.
        /// </summary>
        [ModelProperty("ConditionSettings", RetentionType.StoreInDatabase)]
        public ConditionSettings.OldConditionSettings OldConditionSettings { get; set; }

        #region AttributePath

        /// <summary>
        /// Raw persisted property used by model storage. Unlike AttributePath, it skips the PropDo
        /// wrapper and does not call OnSetAttributePath.
        /// </summary>
        [ModelProperty("AttributePath", RetentionType.Model)]
        AttributePath DbAttributePath
        {
            get { return _attributePath.Value; }
            set { _attributePath.Value = value; }
        }

        public AttributePath AttributePath
        {
            get { return DbAttributePath; }
            set
            {
                UndoManager.PropDo(this, "attribute path", () =>
                {
                    DbAttributePath = value;
                    OnSetAttributePath();
                });
            }
        }
        
        public abstract IAttributePathConfig GetAttributePathConfig();

        string IHaveAttributePath.AttributePathDescription {
            get { return "Attribute (path)"; }
        }

        IEntity IHaveAttributePath.GetSourceEntity()
        {
            return FindEnclosingEntity();
        }

        /// <summary>
        /// The path of an attribute widget starts from the entity of its enclosing data container.
        /// </summary>
        bool IHaveAttributePath.UsesContextEntity => true;

        /// <summary>
        /// Returns false after adding one error at the 'Attribute (path)' property when the path is
        /// null or rejected by AcceptsAttributePath. The null case is checked first and gets its
        /// own message telling the user how to select an attribute.
        /// </summary>
        protected bool CheckAttributePath(IProblems problems)
        {
            if (AttributePath == null)
            {
                problems.LegacyAddError("No attribute is connected to this {0}. Right-click the widget and click 'Select attribute'.", Description.Type(this, true)).AtProperty(this, "Attribute (path)");
                return false;
            }

            var result = AcceptsAttributePath(AttributePath);
            if (result.Failed)
            {
                problems.AddErrorIfFailed(result).AtProperty(this, "Attribute (path)");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Validates against the subclass's configuration, with the enclosing entity as the
        /// starting point of the path.
        /// </summary>
        public Result AcceptsAttributePath(AttributePath attributePath)
        {
            return AttributePathConfigUtil.CheckAttribute(GetAttributePathConfig(), this, attributePath, FindEnclosingEntity());
        }

        /// <summary>
        /// When the project's WebUI settings use the modern UI, setting a path also shows the
        /// label; otherwise ShowLabel is left unchanged.
        /// </summary>
        protected virtual void OnSetAttributePath()
        {
            if (GetProject().Apply(p => p.Settings.GetWebUIPart().UseModernUI, false))
                ShowLabel = true;
        }

        #endregion

        protected override void WriteWidgetProperties(JsonWriter writer, IExportContext context)
        {
            base.WriteWidgetProperties(writer, context);
            // The path is written relative to the enclosing entity, the same source entity that
            // the checks use.
            writer.WriteProperty("attributePath", AttributePath.GetClientPath(FindEnclosingEntity()));
        }

        public virtual void CollectUsages(UsagesInfo usages)
        {
            usages.AddUsage(this, AttributePath, "Attribute (path)");
        }
    }
}
