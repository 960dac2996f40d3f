/*
 * Model element for a split pane: two optional child widget slots plus animated resize, height and
 * splitter position, each held in an undo-aware wrapper and persisted through ModelProperty
 * attributes. The public FirstWidget and SecondWidget setters route through MaybeWidget.SetWidget
 * into private storage properties, which make the pane the child's container. WriteSdkProperties
 * serializes slots and settings to JSON. Check reports a legacy error with conversion actions and
 * then checks the children. The container methods remove or replace a child in whichever slot
 * holds it.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Caches;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Tools;
using Newtonsoft.Json;
 
namespace Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.SplitPanes
{
    /// <summary>
    /// A splitpane can contain two widgets which can optionally be resized 
    /// by dragging the handle between the two widgets.
    /// </summary>
    [ModelClass("Forms", "SplitPane")]
    public abstract class SplitPane : Widget, IWidgetContainer
    {
        /// <summary>
        /// Each persisted value lives in an UndoAware wrapper owned by this pane and starting from
        /// the defaults below; the properties read and write only its Value.
        /// </summary>
        private readonly UndoAware<Widget> _firstWidget;
        private readonly UndoAware<Widget> _secondWidget;
        private readonly UndoAware<bool> _animatedResize;
        private readonly UndoAware<int> _height;
        private readonly UndoAware<int> _position;

        /// <summary>
        /// These seed the wrappers in the constructor and are also the default values SplitPaneForm
        /// shows.
        /// </summary>
        public const bool DEFAULT_ANIMATED_RESIZE = false;
        public const int DEFAULT_HEIGHT = 0;
        public const int DEFAULT_POSITION = 50;

        protected SplitPane(IWidgetContainer container) : base(container)
        {
            _firstWidget = new UndoAware<Widget>(this, null);
            _secondWidget = new UndoAware<Widget>(this, null);
            _animatedResize = new UndoAware<bool>(this, DEFAULT_ANIMATED_RESIZE);
            _height = new UndoAware<int>(this, DEFAULT_HEIGHT);
            _position = new UndoAware<int>(this, DEFAULT_POSITION);
        }

        /// <summary>
        /// The model storage binds to this private property under the name FirstWidget. Setting a
        /// non-null widget also sets its Container to this pane, while null just empties the slot.
        /// </summary>
        [ModelProperty("FirstWidget", RetentionType.DefaultAndKeepUnknown)]
        private Widget FirstWidgetStorage
        {
            get { return _firstWidget.Value; }

            set
            {
                _firstWidget.Value = value;
                if (value != null) value.Container = this;
            }
        }

        [ModelProperty("SecondWidget", RetentionType.DefaultAndKeepUnknown)]
        private Widget SecondWidgetStorage
        {
            get { return _secondWidget.Value; }

            set
            {
                _secondWidget.Value = value;
                if (value != null) value.Container = this;
            }
        }

        [ModelProperty("AnimatedResize", RetentionType.DefaultAndKeepUnknown)]
        public bool AnimatedResize
        {
            get { return _animatedResize.Value; }
            set { _animatedResize.Value = value; }
        }

        [ModelProperty("Height", RetentionType.DefaultAndKeepUnknown)]
        public int Height
        {
            get { return _height.Value; }
            set { _height.Value = value; }
        }

        [ModelProperty("SplitterPosition", RetentionType.DefaultAndKeepUnknown)]
        public int Position
        {
            get { return _position.Value; }
            set { _position.Value = value; }
        }

        protected override void WriteSdkProperties(ITypeCache typeCache, JsonWriter writer, bool onlyPublic)
        {
            base.WriteSdkProperties(typeCache, writer, onlyPublic);
            // When onlyPublic is set, only the base properties are written. Otherwise the two
            // slots follow as nested objects or null, then animatedResize, height and position, in
            // that order.
            if (onlyPublic)
                return;

            writer.WritePropertyName("firstWidget");
            if (FirstWidgetStorage == null)
                writer.WriteNull();
            else
                FirstWidgetStorage.WriteSdkObject(typeCache, writer, onlyPublic);

            writer.WritePropertyName("secondWidget");
            if (SecondWidgetStorage == null)
                writer.WriteNull();
            else
                SecondWidgetStorage.WriteSdkObject(typeCache, writer, onlyPublic);

            writer.WritePropertyName("animatedResize");
            writer.WriteValue(AnimatedResize);

            writer.WritePropertyName("height");
            writer.WriteValue(Height);

            writer.WritePropertyName("position");
            writer.WriteValue(Position);
        }

        /// <summary>
        /// Reads return storage directly, while writes pass through MaybeWidget.SetWidget, which
        /// hands its result to the storage setter.
        /// </summary>
        public Widget FirstWidget
        {
            get { return FirstWidgetStorage; }
            set { MaybeWidget.SetWidget(value, w => FirstWidgetStorage = w); }
        }

        public Widget SecondWidget
        {
            get { return SecondWidgetStorage; }
            set { MaybeWidget.SetWidget(value, w => SecondWidgetStorage = w); }
        }

        public override bool HasTabIndex => false;

        public override bool IsLayoutWidget => true;

        public override void Check(IProblems problems)
        {
            // The error is added on every Check, with actions to convert this pane or every split
            // pane in the project to a Layout Grid. The children are checked afterwards, with
            // empty slots skipped.
            problems.LegacyAddError("{0} widget is not supported in Zenranix 7. You can right-click on this error message to convert it to Layout Grid.", Zenranix.Modeler.Utility.Description.Type(this, false))
               .At(this)
               .AddTasks(registry =>
               {
                   registry.RegisterAction("Convert split pane to Layout Grid", () => SplitPaneConverter.Convert(this));
                   registry.RegisterAction("Convert all split pane(s) in the project to Layout Grid(s)", () => SplitPaneConverter.ConvertAll(GetProject()));
               });
            FirstWidget?.Check(problems);
            SecondWidget?.Check(problems);
        }

        /// <summary>
        /// Compares by reference against both slots, so a widget held in both is cleared from both,
        /// and an unknown child changes nothing.
        /// </summary>
        public void RemoveChild(IFormsElement child)
        {
            if (FirstWidget == child)
                FirstWidget = null;
            if (SecondWidget == child)
                SecondWidget = null;
        }

        /// <summary>
        /// The cast throws if the replacement is not a Widget.
        /// </summary>
        /// <summary>
        /// The container's form of the call: one widget takes the child's place.
        /// </summary>
        public void ReplaceChild(IWidget child, IEnumerable<IWidget> replacements, bool fix = true)
        {
            // Single throws when replacements holds no widget or more than one, so only a
            // one-for-one replacement gets through.
            ReplaceChild(child, replacements.Single());
        }

        /// <summary>
        /// Both slots are checked, and assignment goes through the public setters, so the
        /// replacement takes the same MaybeWidget and container path as any other assignment.
        /// </summary>
        public void ReplaceChild(IWidget child, IWidget replacement)
        {
            if (FirstWidget == child)
                FirstWidget = (Widget)replacement;
            if (SecondWidget == child)
                SecondWidget = (Widget)replacement;
        }
    }
}
