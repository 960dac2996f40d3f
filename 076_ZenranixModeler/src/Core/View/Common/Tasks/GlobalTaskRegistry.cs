/*
 * Gathers the tasks offered for objects shown in editors. Plugins register per-type callbacks and
 * named categories. GetCategories builds a fresh TaskRegistry for each request: it runs every
 * callback whose registered type the object's runtime type is assignable to, copies in the global
 * categories, then lets an IHasTasks object add its own tasks. Init registers the built-in edit,
 * image, properties, caption and find-usages tasks. The constructor also publishes itself through
 * the static Instance property, so the most recently constructed registry is the one reachable
 * statically.
 */
using Eto.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Core.Background;
using Zenranix.Modeler.Core.View.Editors;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.Plugins.Gui;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using System;
using System.Collections.Generic;
using System.Linq;
using Eto.Forms;

namespace Zenranix.Modeler.Core.View.Common.Tasks
{
    [Service]
    public class GlobalTaskRegistry : GuiPluginBase
    {
        /// <summary>
        /// Set in the constructor; it stays null until a registry has been constructed.
        /// </summary>
        public static GlobalTaskRegistry Instance { get; private set; }

        private readonly IUsageFinder usageFinder;

        public GlobalTaskRegistry(IUsageFinder usageFinder)
        {
            this.usageFinder = usageFinder;
            Instance = this;
        }

        private readonly TaskRegistry registry = new TaskRegistry();
        /// <summary>
        /// Holds one combined delegate per type; repeated registrations for a type are chained, not
        /// replaced.
        /// </summary>
        private readonly IDictionary<Type, Action<ITabbedEditor, object, Location, TaskRegistry>> typeRegistrations = new Dictionary<Type, Action<ITabbedEditor, object, Location, TaskRegistry>>();

        /// <summary>
        /// The category weights registered here (Edit 90, Image 48, Properties 100, Captions 49,
        /// Identifiable 70) feed the ordering of OrderedCategories.
        /// </summary>
        public override void Init()
        {
            this.RegisterEditTasks();
            this.RegisterHasImageTask();
            this.RegisterPropertiesTask();
            this.RegisterHasMultilineCaptionTask();
            this.RegisterIdentifiableTask();
        }

        /// <summary>
        /// Adapter for callbacks that need only the object; the editor and location are discarded.
        /// </summary>
        public void RegisterType<T>(Action<T, TaskRegistry> action)
        {
            this.RegisterType<T>((_, obj, _, taskRegistry) =>
            {
                action(obj, taskRegistry);
            });
        }

        /// <summary>
        /// Composes with any earlier delegate for T, starting from a no-op the first time: the old
        /// delegate runs first, then the new one. For example, the two RegisterType&lt;object&gt;
        /// calls in Init yield one delegate that adds the edit tasks and then the properties task.
        /// The cast to T holds because GetCategories only invokes types assignable from the
        /// object's type.
        /// </summary>
        public void RegisterType<T>(Action<ITabbedEditor, T, Location, TaskRegistry> action)
        {
            var type = typeof(T);
            var oldAction = this.typeRegistrations.GetOrDefault(type, delegate { });
            this.typeRegistrations[type] = (te, obj, loc, taskRegistry) =>
            {
                oldAction(te, obj, loc, taskRegistry);
                action(te, (T)obj, loc, taskRegistry);
            };
        }

        /// <summary>
        /// A repeated name is ignored, so the first weight registered for a name wins.
        /// </summary>
        public void RegisterCategory(string name, float weight)
        {
            if (!this.registry.HasCategory(name))
            {
                this.registry.RegisterCategory(name, weight);
            }
        }

        /// <summary>
        /// A null obj throws at GetType. ToList snapshots the matching keys so that a callback
        /// calling RegisterType does not change the dictionary while it is being enumerated.
        /// Matching types run in Dictionary enumeration order, which is not guaranteed.
        /// </summary>
        public IEnumerable<TaskCategory> GetCategories(ITabbedEditor tabbedEditor, object obj, Location location)
        {
            var objType = obj.GetType();
            var collectedRegistry = new TaskRegistry();
            foreach (var type in this.typeRegistrations.Keys.Where(type => type.IsAssignableFrom(objType)).ToList())
            {
                this.typeRegistrations[type](tabbedEditor, obj, location, collectedRegistry);
            }

            // Copies every global category, with its weight, into the per-call registry after the
            // type callbacks have run.
            foreach (var cat in this.registry.OrderedCategories)
            {
                collectedRegistry.RegisterCategory(cat.Name, cat.Weight);
            }

            // Tasks defined by the object itself are added last, after the type callbacks and the
            // categories.
            var self = obj as IHasTasks;
            if (self != null)
            {
                self.RegisterTasks(collectedRegistry, tabbedEditor, location);
            }

            return collectedRegistry.OrderedCategories;
        }

        /// <summary>
        /// The model object and a view of it get the same "Find usages" action and shortcut (common
        /// modifier plus Alt+F). The view variant resolves its identifiable only when the action
        /// runs.
        /// </summary>
        private void RegisterIdentifiableTask()
        {
            this.RegisterCategory("Identifiable", 70);
            this.RegisterType<IIdentifiable>((identifiable, r) =>
            {
                r.RegisterAction("Find usages",
                    () => this.usageFinder.FindUsages(identifiable),
                    "Identifiable",
                    shortcut: Application.Instance.CommonModifier | Keys.Alt | Keys.F);
            });
            this.RegisterType<IIdentifiableView>((view, r) =>
            {
                r.RegisterAction("Find usages",
                    () => this.usageFinder.FindUsages(view.GetIdentifiable()),
                    "Identifiable",
                    shortcut: Application.Instance.CommonModifier | Keys.Alt | Keys.F);
            });
        }

        private void RegisterHasImageTask()
        {
            this.RegisterCategory("Image", 48f);
            // The condition is true unless the context is an IEntity whose IsRemote is true. For a
            // null or non-entity context, as IEntity gives null, ?.IsRemote gives null, the
            // negation stays null, and ?? turns it into true.
            this.RegisterType<ICanSelectImage>((hasImage, r) =>
            {
                r.RegisterAction("Select image…",
                    () => SelectImage(hasImage),
                    "Image",
                    Result.Conditional(!(hasImage.Context as IEntity)?.IsRemote ?? true));
            });
        }

        /// <summary>
        /// A cancelled selection, with no value, leaves the image as it is; otherwise the change is
        /// made through UndoManager so it can be undone.
        /// </summary>
        private static void SelectImage(ICanSelectImage hasImage)
        {
            var selectResult = CommonSelectors.SelectImage(hasImage.Context, hasImage.ImageId);
            if (!selectResult.HasValue)
            {
                return;
            }
            UndoManager.Do(hasImage, "select image", () => hasImage.ImageId = selectResult.Value);
        }

        private void RegisterHasMultilineCaptionTask()
        {
            this.RegisterCategory("Captions", 49f);
            // Shift+F2 opens a caption editor. The caption is assigned only if the dialog is
            // accepted, inside an undoable property change on the caption's document.
            this.RegisterType<IHasMultilineCaption>((hasCaption, r) =>
            {
                r.RegisterAction("Edit caption", () =>
                {
                    var form = new StringEditorForm("Caption", hasCaption.Caption);
                    bool accepted = form.ObsoleteShowEtoDialog();
                    if (accepted)
                    {
                        UndoManager.PropDo(hasCaption.GetDocument(), "caption", () =>
                        {
                            hasCaption.Caption = form.Text;
                        });
                    }
                }, "Captions", shortcut: Keys.Shift | Keys.F2);
            });
        }

        private void RegisterEditTasks()
        {
            this.RegisterCategory("Edit", 90);
            // Registered for object, so every target gets Cut, Copy, Paste and Delete. Each
            // condition is computed from CanHandleEditAction when the tasks are collected, not
            // when the action is invoked.
            this.RegisterType<object>((editor, _, _, r) =>
            {
                r.RegisterAction("Cut",
                    () => editor.HandleEditAction(EditAction.Cut),
                    "Edit",
                    Result.Conditional(editor.CanHandleEditAction(EditAction.Cut)),
                    shortcut: Application.Instance.CommonModifier | Keys.X);
                r.RegisterAction("Copy",
                    () => editor.HandleEditAction(EditAction.Copy),
                    "Edit",
                    Result.Conditional(editor.CanHandleEditAction(EditAction.Copy)),
                    shortcut: Application.Instance.CommonModifier | Keys.C);
                r.RegisterAction("Paste",
                    () => editor.HandleEditAction(EditAction.Paste),
                    "Edit",
                    Result.Conditional(editor.CanHandleEditAction(EditAction.Paste)),
                    shortcut: Application.Instance.CommonModifier | Keys.V);
                r.RegisterAction("Delete",
                    () => editor.HandleEditAction(EditAction.Delete),
                    "Edit",
                    Result.Conditional(editor.CanHandleEditAction(EditAction.Delete)),
                    shortcut: Keys.Delete);
            });
        }

        private void RegisterPropertiesTask()
        {
            this.RegisterCategory("Properties", 100);
            // Unlike the edit actions, Properties is registered only when the editor can edit this
            // object, rather than being registered with a condition.
            this.RegisterType<object>((editor, o, _, r) =>
            {
                if (editor.CanEditProperties(o))
                {
                    r.RegisterAction("Properties", () => editor.EditProperties(o), "Properties");
                }
            });
        }
    }
}
