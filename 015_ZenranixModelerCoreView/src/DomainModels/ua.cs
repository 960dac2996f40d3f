/*
 * Wires domain-model editing into the modeler GUI: copying clipboard elements into a model,
 * choosing clash-free names for them, adding a "Find specializations" action to entity views, and
 * picking an icon for each element type. Pasting goes through these steps in order. First, usages
 * are collected for the whole target project. Next, the renamer works out new names. Then those
 * renames are applied to references inside the clipboard model. After that, one undoable step
 * renames, shifts and adds the elements. Finally, the target raises its API-changed event.
 */
namespace Zenranix.Modeler.Core.View.DomainModels {
    using System;
    using Eto.Drawing;
    using Zenranix.Common;
    using Zenranix.Modeler.Common;
    using Zenranix.Modeler.Common.Tasks;
    using Zenranix.Modeler.DomainModels;
    using Zenranix.Modeler.Operations;
    using Zenranix.Modeler.Plugins;
    using Zenranix.Modeler.Plugins.Gui;
    using Zenranix.Modeler.Projects;
    using Zenranix.Modeler.Theming;
    using Zenranix.Modeler.Utility;
    using Zenranix.Modeler.Undo;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;
    using Type = System.Type;
    
    [Service]
    public class DomainModelGuiPlugin : GuiPluginBase
    {
        /// <summary>
        /// Receives the search built in FindSpecializations and runs it.
        /// </summary>
        readonly IFindAdvancedDialogManager findAdvancedDialogManager;

        public DomainModelGuiPlugin([NotNull] IFindAdvancedDialogManager findAdvancedDialogManager)
        {
            // Fails at construction time rather than on the first menu action.
            if (findAdvancedDialogManager == null) {
                throw new ArgumentNullException("findAdvancedDialogManager");
            }
            this.findAdvancedDialogManager = findAdvancedDialogManager;
        }
        
        public override void Init()
        {
            // The callback runs with each entity view and its task registry, so every entity view
            // gets the same Find actions.
            PluginBase<GlobalTaskRegistry>.Instance.RegisterType<EntityView>(
                this.RegisterEntityViewActions);
        }

        void RegisterEntityViewActions(EntityView entityView, TaskRegistry registry)
        {
            // Declares the "Find" category with weight 0; the action below joins it by that
            // category name.
            registry.RegisterCategory("Find", 0f);
            // The lambda reads entityView.Element when the action is invoked, not when it is
            // registered.
            registry.RegisterAction("Find specializations", () => this.FindSpecializations(entityView.Element), categoryName: "Find");
        }

        void FindSpecializations(IEntity entity)
        {
            // The search is scoped to the entity's own project, and Entity must be set before the
            // search is handed to the dialog manager.
            FindSpecializations findSpecializations = new FindSpecializations(entity.GetProject());
            findSpecializations.Entity = entity;
            this.findAdvancedDialogManager.PerformSearch(findSpecializations);
        }
    }
    
    [Service]
    internal class DomainModelPaster : IDomainModelPaster
    {
        readonly IDomainModelPasteRenamer domainModelPasteRenamer;

        public DomainModelPaster(IDomainModelPasteRenamer domainModelPasteRenamer)
        {
            this.domainModelPasteRenamer = domainModelPasteRenamer;
        }

        public void Paste(DomainModel clipboardDomainModel, DomainModel targetDomainModel, PointF location)
        {
            // Usages come from the whole target project, so a new name also avoids identifiers
            // used in other modules' references.
            IUsages usages = targetDomainModel.GetProject().CollectUsages();
            var clipboardElements = clipboardDomainModel.Entities.Concat<INamedObject>(clipboardDomainModel.Associations);
            ModuleIdentifier moduleId = targetDomainModel.Container.Identifier;
            // ToList runs the lazy renamer once; ConvertAll and the per-element lookups below then
            // share the same ElementRename objects.
            var elementRenames = domainModelPasteRenamer.GetRenames(moduleId, usages, clipboardElements, targetDomainModel.GetExistingNames()).ToList();
            Usages clipboardUsages = Usages.Collect(clipboardDomainModel);
            // Rewrites references held inside the clipboard model, such as association ends, to
            // the new identifiers before the elements join the target.
            Renamer.ApplyRenames(usages: clipboardUsages.GetAllUsages(), renames: elementRenames.ConvertAll((ElementRename er) => er.IdentifierRename));
            // The smallest X and Y over entities and annotations mark the clipboard's top-left
            // corner. If both collections are empty, Min throws InvalidOperationException and
            // nothing is pasted.
            int minX = clipboardDomainModel.Entities.Select(e => e.Location.X).Concat(clipboardDomainModel.Annotations.Select(a => a.Location.X)).Min();
            int minY = clipboardDomainModel.Entities.Select(e => e.Location.Y).Concat(clipboardDomainModel.Annotations.Select(a => a.Location.Y)).Min();
            // All renames and additions form one undo step named "paste".
            UndoManager.Do(targetDomainModel, "paste", delegate
            {
                foreach(IEntity entity in clipboardDomainModel.Entities)
                {
                    ElementRename elementRename = elementRenames.FirstOrDefault((ElementRename er) => er.Element == entity);
                    if (elementRename != null)
                    {
                        ((Entity)entity).UnsafeRename(elementRename.NewName);
                    }
                    // Keeps relative layout while moving the corner to the paste point: with
                    // location (100,50), minX 20, minY 10 and an entity at (30,40), the entity
                    // lands at (110,80).
                    entity.Location = new Location((int)location.X + entity.Location.X - minX, (int)location.Y + entity.Location.Y - minY);
                    targetDomainModel.UnsafeAddEntity(entity);
                }
                foreach(IAnnotation annotation in clipboardDomainModel.Annotations)
                {
                    annotation.Location = new Location((int)location.X + annotation.Location.X - minX, (int)location.Y + annotation.Location.Y - minY);
                    targetDomainModel.UnsafeAddAnnotation((Annotation)annotation);
                }
                // Associations are added after the entities they connect, and they are not moved.
                foreach(IAssociation association in clipboardDomainModel.Associations)
                {
                    ElementRename elementRename2 = elementRenames.FirstOrDefault((ElementRename er) => er.Element == association);
                    if (elementRename2 != null)
                    {
                        ((Association)association).UnsafeRename(elementRename2.NewName);
                    }
                    targetDomainModel.UnsafeAddAssociation((Association)association);
                }
            });
            // Raised once, after the undo step, rather than once per added element.
            targetDomainModel.RaiseApiChanged(false);
        }
    }

    [Service]
    internal class DomainModelPasteRenamer : IDomainModelPasteRenamer
    {
        /// <summary>
        /// Lazily yields a rename only for clipboard objects whose chosen name differs from their
        /// current name.
        /// </summary>
        public IEnumerable<ElementRename> GetRenames(ModuleIdentifier targetModuleId, IUsages usages, IEnumerable<INamedObject> clipboardObjs, IEnumerable<string> existingNamesInTarget)
        {
            // Materializes the names so that each loop pass re-reads a fixed list.
            existingNamesInTarget = existingNamesInTarget.ToList<string>();
            // Ordering by a bool puts false first, so entities are named before associations. An
            // association can then build its name from its ends' new names.
            List<INamedObject> orderedObjects = (from o in clipboardObjs
                                       orderby o is IAssociation
                                       select o).ToList<INamedObject>();
            Func<string, Identifier> entityIdentifier = delegate(string n)
            {
                return new EntityIdentifier(targetModuleId, n);
            };
            Func<string, Identifier> associationIdentifier = delegate(string x)
            {
                return new AssociationIdentifier(targetModuleId, x);
            };
            // An association counts as default-named when its name is Parent_Child, for example
            // Order_Customer for parent Order and child Customer.
            List<Association> defaultNamedAssociations = orderedObjects.OfType<Association>().Where((Association a) => a.Name == a.Parent.Name + "_" + a.Child.Name).ToList<Association>();
            Dictionary<INamedObject, string> newNames = new Dictionary<INamedObject, string>();
            Func<string, Identifier> identifierFactory;
            foreach(INamedObject item in orderedObjects)
            {
                // Names to avoid are those already in the target, those of the other clipboard
                // objects, and those assigned earlier in this loop.
                List<string> takenNames = existingNamesInTarget.Concat(from o in orderedObjects.Except(Zenranix.Modeler.Utility.ObjectUtil.Singleton<INamedObject>(item))
                                                                  select o.Name).Concat(newNames.Values).ToList<string>();
                if (item is IEntity)
                {
                    identifierFactory = entityIdentifier;
                }
                else
                {
                    identifierFactory = associationIdentifier;
                }
                string baseName;
                if (item is Association association && defaultNamedAssociations.Contains(association))
                {
                    // If Order was renamed to Order2, the base name becomes Order2_Customer, so
                    // the default naming pattern survives the paste.
                    baseName = newNames.GetOrDefault(association.Parent, association.Parent.Name) + "_" + newNames.GetOrDefault(association.Child, association.Child.Name);
                }
                else
                {
                    baseName = item.Name;
                }
                // The identifier factory lets the usages check candidate names as entity or
                // association identifiers in the target module.
                string uniqueName = usages.GetUniqueName(baseName, takenNames, identifierFactory);
                if (uniqueName != item.Name)
                {
                    // Recorded by object so that later associations can look up their ends' new
                    // names.
                    newNames.Add(item, uniqueName);
                    // The identifier rename maps the old name to the new one, both taken as
                    // identifiers in the target module.
                    yield return new ElementRename(item, uniqueName, new Zenranix.Modeler.Common.IdentifierRename(identifierFactory(item.Name), identifierFactory(uniqueName)));
                }
            }
            yield break;
        }
    }

    /// <summary>
    /// Pairs a clipboard element with its new name and the matching identifier rename; the paster
    /// uses the first two to rename the element and the third to rewrite references.
    /// </summary>
    internal class ElementRename
    {
        public INamedObject Element { get; }

        public string NewName { get; }

        public IdentifierRename IdentifierRename { get; }

        public ElementRename(INamedObject element, string newName, IdentifierRename identifierRename)
        {
            Element = element;
            NewName = newName;
            IdentifierRename = identifierRename;
        }
    }
    

    /// <summary>
    /// Maps element types to icons; the three association types share a single association icon.
    /// </summary>
    [Service]
    internal class DomainModelTypeIconProvider : TypeIconProvider
    {
        protected override Dictionary<Type, Image> IconMapping { get; } = new Dictionary<Type, Image>
        {
            {
                typeof(Entity),
                EtoIcons.Entity
            },
            {
                typeof(AbstractAssociation),
                EtoIcons.Association
            },
            {
                typeof(Association),
                EtoIcons.Association
            },
            {
                typeof(CrossAssociation),
                EtoIcons.Association
            },
            {
                typeof(Attr),
                EtoIcons.Attribute
            },
            {
                typeof(Annotation),
                EtoIcons.Annotate
            }
        };

        /// <summary>
        /// Uses the same keys as IconMapping, but holds System.Drawing images for the Windows Forms
        /// side.
        /// </summary>
        protected override Dictionary<Type, System.Drawing.Image> LegacyIconMapping { get; } = new Dictionary<Type, System.Drawing.Image>
        {
            {
                typeof(Entity),
                Icons.Entity
            },
            {
                typeof(AbstractAssociation),
                Icons.Association
            },
            {
                typeof(Association),
                Icons.Association
            },
            {
                typeof(CrossAssociation),
                Icons.Association
            },
            {
                typeof(Attr),
                Icons.Attribute
            },
            {
                typeof(Annotation),
                Icons.Annotate
            }
        };
    }
    
}
