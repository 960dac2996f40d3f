/*
 * Shows a searchable grid of the open project's elements, from project documents and folders down
 * to entities and attributes, and opens or reveals the one the user picks. GetStorageObjects
 * supplies the rows and GetText gives each row its text. InitGrid adds a search box and two
 * filters whose state lives in the shared IGoToDialogStateManager, so the last search text and
 * filter choices come back the next time the dialog opens. OK runs GotoSelection, which does its
 * work on the GUI thread; activating a row or pressing G commits the form.
 */
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Grids;
using Zenranix.Modeler.Controls.Search;
using Zenranix.Modeler.Core.Find;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects.ProjectExplorers;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Utility;
using Eto.Forms;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.Core.View.Find
{
    public class GoToDocumentForm : DefaultFormSpec
    {
        private IProjectManager _projectManager;
        private IGuiThreadExecutor _guiThreadExecutor;
        private IProjectExplorerManager _projectExplorerManager;
        private IIconManager _iconManager;
        private IDocumentViewManager _documentViewManager;
        private IGoToDialogStateManager _goToDialogStateManager;

        private const int GRID_HEIGHT = 550;
        private const string GO_TO_CAPTION = "Go To";

        /// <summary>
        /// Set by the grid's selection tracking in CollectControls and read by GetButtons and
        /// GotoSelection. It is null while nothing is selected.
        /// </summary>
        private IStorageObject? selectedElement;
        /// <summary>
        /// Assigned only in InitGrid. OnClosed reads its text, so the grid must have been built
        /// before the form closes.
        /// </summary>
        private EtoGridToolSearchBox<IStorageObject> elementSearchBox;

        public GoToDocumentForm(
            IProjectManager projectManager,
            IGuiThreadExecutor guiThreadExecutor,
            IProjectExplorerManager projectExplorerManager,
            IIconManager iconManager,
            IDocumentViewManager documentViewManager,
            IGoToDialogStateManager goToDialogStateManager)
        {
            this._projectManager = projectManager;
            this._guiThreadExecutor = guiThreadExecutor;
            this._projectExplorerManager = projectExplorerManager;
            this._iconManager = iconManager;
            this._documentViewManager = documentViewManager;
            this._goToDialogStateManager = goToDialogStateManager;
        }

        public override string Title => GO_TO_CAPTION;

        public override void CollectControls(IGroup grp, IUIFrameworkForm form)
        {
            // The grid pulls its rows from GetStorageObjects and is configured by InitGrid, which
            // also takes the form so that row activation and key presses can commit it.
            grp.AddGrid<IStorageObject>(GO_TO_CAPTION, GetStorageObjects, config => this.InitGrid(config, form), GRID_HEIGHT)
                .TrackSelection(PointerUtil.New<IStorageObject>(
                    getter: () => this.selectedElement as IStorageObject,
                    setter: storageObject => this.selectedElement = storageObject
                ))
               .Resizable(true);
        }

        public override IEnumerable<ButtonSpec> GetButtons(IUIFrameworkForm form)
        {
            // The OK button is enabled only if an element is already selected when the buttons are
            // produced.
            yield return new OkButton(GO_TO_CAPTION, enabled: this.selectedElement != null);
            yield return new CancelButton();
        }

        public override bool OnOKPressed()
        {
            this.GotoSelection();
            return base.OnOKPressed();
        }

        public override void OnClosed()
        {
            // Saves the current search text so the next Go To dialog opens with it. The state
            // manager clears it when the project closes.
            this._goToDialogStateManager.CachedSearchText = this.elementSearchBox.SearchText;

            base.OnClosed();
        }

        private static IModule? GetModule(IStorageObject storageObject)
        {
            // A module maps to null, so its own row text carries no module suffix. Object kinds
            // not listed here have no module either.
            return storageObject switch
            {
                IDocumentObject documentObject => documentObject.GetModule(),
                IModule _ => null,
                IFolder folder => folder.GetModule(),
                _ => null
            };
        }

        private List<IStorageObject> GetStorageObjects()
        {
            // Rows are sorted by display text, then grouped by excluded state. GroupBy emits
            // groups in order of first appearance and keeps the sorted order inside each group, so
            // excluded and non-excluded items form two alphabetical blocks instead of being mixed.
            return InitializeObjects(_projectManager.Project)
                .OrderBy(GetText)
                .GroupBy(storageObject => (storageObject as INamedDocument)?.Excluded ?? false)
                .SelectMany(grouping => grouping)
                .ToList();
        }

        /// <summary>
        /// Gathers the project itself and its project documents. For each module it then adds the
        /// documents, folders, module security, domain model, entities, attributes, associations
        /// and cross associations. Order here does not matter because GetStorageObjects sorts the
        /// result.
        /// </summary>
        private static IEnumerable<IStorageObject> InitializeObjects(IProject project)
        {
            List<IStorageObject> allElements = new List<IStorageObject>{ project };

            void AddDocuments(IFolder module)
            {
                allElements.AddRange(module.GetDocuments(true, true));
            }

            void AddFolders(IStorageObject module)
            {
                allElements.AddRange(module.GetAllStorageObjects<IFolder>());
            }

            void AddModuleSecurity(IModule module)
            {
                // Never show the module security object in case of no security
                if (module.GetProject().Security.SecurityLevel == Zenranix.Modeler.Projects.Security.SecurityLevel.CheckNothing)
                {
                    return;
                }

                allElements.Add(module.ModuleSecurity);
            }

            void AddDomainModelObjects(IModule module)
            {
                IDomainModel domainModel = module.DomainModel;
                allElements.Add(domainModel);
                allElements.AddRange(domainModel.Entities);

                foreach (IEntity entity in domainModel.Entities)
                {
                    allElements.AddRange(entity.Attributes);
                }

                allElements.AddRange(domainModel.Associations);
                allElements.AddRange(domainModel.CrossAssociations);
            }

            allElements.AddRange(project.ProjectDocuments);

            // Order the modules by name
            foreach (IModule module in project.GetOrderedModules(ModuleTypeFilter.All, AppStoreModuleFilter.All))
            {
                AddDocuments(module);
                AddFolders(module);
                AddModuleSecurity(module);
                AddDomainModelObjects(module);
            }

            return allElements;
        }

        private void GotoSelection()
        {
            if (this.selectedElement == null)
            {
                return;
            }

            // The selection is read when the queued action runs, not when it is queued.
            this._guiThreadExecutor.ExecuteAsync(
                () =>
                {
                    // A document opens with default focus, and a document object opens its
                    // containing document focused on that object. Anything else is selected in the
                    // project explorer.
                    if (this.selectedElement is IDocument document)
                    {
                        this._documentViewManager.EditDocument(document, default);
                        return;
                    }

                    if (this.selectedElement is IDocumentObject documentObject)
                    {
                        this._documentViewManager.EditDocument(
                            documentObject.GetDocument(),
                            new FocusInfo(documentObject, true, false));
                        return;
                    }

                    this._projectExplorerManager.SelectElement(this.selectedElement);
                });
        }

        private static string GetText(IStorageObject storageObject)
        {
            // For example, a document object named Order in module Sales reads "Order [Sales]".
            // Objects without a module show just their name.
            string name = GetName(storageObject);
            IModule? module = GetModule(storageObject);

            if (module == null)
            {
                return name;
            }

            return $"{name} [{module.Name}]";
        }

        private static string GetName(IStorageObject storageObject)
        {
            switch (storageObject)
            {
                // The project, domain model and module security get fixed labels instead of their
                // names.
                case Zenranix.Modeler.Projects.Project _:
                    return "Project";
                case DomainModel _:
                    return "Domain model";
                case ModuleSecurity _:
                    return "Security";
            }

            if (storageObject is INamedObject namedObject)
            {
                string name = namedObject.Name;
                // An attribute is prefixed by its container's name, so attribute Name in container
                // Customer reads "Customer.Name".
                if (namedObject is Attr anAttr)
                {
                    return $"{anAttr.Container.Name}.{name}";
                }

                // An excluded document is wrapped in parentheses, for example "(OldPage)".
                if (namedObject is NamedDocument doc && doc.Excluded)
                {
                    return $"({name})";
                }

                return name;
            }

            // Objects without a name fall back to their type text.
            return storageObject.Type();
        }

        private static bool NotExcludedFilterCallback(IStorageObject storageObject)
        {
            // Returns false only for a NamedDocument marked as excluded.
            return !(storageObject is NamedDocument { Excluded: true });
        }

        private static bool NotFromAppStoreFilterCallback(IStorageObject storageObject)
        {
            // An object that reports its own app-store origin decides directly. Other objects take
            // the flag from their module, and an object without a module counts as not from the
            // app store.
            if (storageObject is IFromAppStore fromAppStoreObject)
            {
                return !fromAppStoreObject.FromAppStore;
            }

            return !(GetModule(storageObject)?.FromAppStore ?? false);

        }

        private void InitGrid(IEtoGridConfig<IStorageObject> config, IUIFrameworkForm uiFrameworkForm)
        {
            config.AddIconColumn(obj => this._iconManager.GetIcon(obj), null);
            // The text column uses GetText, the same text used for sorting, and is marked
            // searchable.
            config.AddTextColumn("CompactName", 123456, obj => GetText(obj)).Searchable(true);

            // Seeds the search box with the text that OnClosed saved on the previous opening, if
            // any.
            this.elementSearchBox = config.AddToolSearchBox(initialSearchText: this._goToDialogStateManager.CachedSearchText);

            GoToDialogFilterPreferences filterPreferences = this._goToDialogStateManager.FilterPreferences;
            // Both filters read and flip the shared preference object held by the state manager.
            // Their choices therefore persist across openings and are saved to settings when the
            // project closes.
            config.AddToolFilter(
                new GridFilter<IStorageObject>(
                    "Show Marketplace modules",
                    !filterPreferences.IncludeMarketplaceModules,
                    filterPreferences.IncludeMarketplaceModules,
                    () => filterPreferences.IncludeMarketplaceModules = !filterPreferences.IncludeMarketplaceModules,
                    NotFromAppStoreFilterCallback
                ),
                new GridFilter<IStorageObject>(
                    "Show excluded documents",
                    !filterPreferences.IncludeExcludedDocuments,
                    filterPreferences.IncludeExcludedDocuments,
                    () => filterPreferences.IncludeExcludedDocuments = !filterPreferences.IncludeExcludedDocuments,
                    NotExcludedFilterCallback
                )
            );

            config.ColumnHeadersVisible = false;
            config.ShowGridLines = false;

            // Activating a row commits the form at once.
            config.RowsActivated += _ =>
            {
                uiFrameworkForm.Commit();
            };

            config.GetUnderlyingGrid().KeyPress += (_, e) =>
            {
                // Only a bare G key commits; G with any modifier, or any other key, is ignored.
                if (e.Key != Keys.G || e.Modifiers != Keys.None)
                {
                    return;
                }

                uiFrameworkForm.Commit();
            };
        }
    }
}
