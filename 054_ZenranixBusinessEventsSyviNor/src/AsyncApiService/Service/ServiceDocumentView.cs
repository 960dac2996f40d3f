/*
 * Builds and refreshes the editor screen for one business event service document, on top of a
 * ServiceDocumentController that holds the data and carries out changes. The constructor assembles
 * a General tab (name, prefix, event definitions with their attributes, and an export or update
 * button), a Documentation tab, and a Publish/Subscribe implementation area, then calls
 * UpdateMainLayout to load current values. Buttons, double-clicks and dialogs call controller
 * methods and pass UpdateMainLayout or FillAttributes back as callbacks, so grids are re-read from
 * the controller after each change. CanEditDefinition decides whether definitions are edited and
 * exported, or updated from a YAML file with implementations added and deleted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.BusinessEvents.ZenranixBuildExtension;
using Zenranix.BusinessEvents.ZenranixBuildExtension.ContractParsing;
using Zenranix.BusinessEvents.SyviNor.AsyncApiContract;
using static Zenranix.BusinessEvents.SyviNor.AsyncApiContract.Reader;
using Zenranix.BusinessEvents.SyviNor.AsyncApiService.GenericEditDialog;
using Zenranix.BusinessEvents.SyviNor.AsyncApiService.Consumed;
using Zenranix.BusinessEvents.SyviNor.AsyncApiService.Service.Controllers;
using Zenranix.BusinessEvents.SyviNor.EtoComponents;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.BusinessEvents;
using Zenranix.StudioPro.ExtensionsAPI.Services;
using Zenranix.StudioPro.ExtensionsAPI.UI.Services;
using IZenranixIProject= Zenranix.StudioPro.ExtensionsAPI.Model.Projects.IProject;
using IZenranixIModel= Zenranix.StudioPro.ExtensionsAPI.Model.IModel;
using OperationAction= Zenranix.BusinessEvents.ZenranixBuildExtension.OperationAbstraction.OperationAction;

namespace Zenranix.BusinessEvents.SyviNor.AsyncApiService.Service
{
    /// <summary>
    /// Keeps references to the controls it must refresh or enable later; the displayed data is read
    /// back from the controller on each refresh.
    /// </summary>
    internal class ServiceDocumentView
    {
        private readonly TabPage generalTab;
        private readonly StackLayoutItem implementationItem;
        /// <summary>
        /// Source of the displayed data and target of the edits; several handlers reach its owner
        /// or importer subtype through ControllerAsOwner and ControllerAsImporter.
        /// </summary>
        private readonly ServiceDocumentController controller;
        /// <summary>
        /// Shared by the Documentation tab and the General tab click handler, which syncs its
        /// pending property values.
        /// </summary>
        private readonly GenericEditView genericEditView;
        /// <summary>
        /// Kept so UpdateMainLayout can push the controller's current Summary into the
        /// Documentation tab; the Description field below serves the same role.
        /// </summary>
        private readonly EditPropertyModel editPropertyModelSummary;
        private readonly EditPropertyModel editPropertyModelDescription;
        private readonly IMessageBoxService messageBoxService;
        private readonly IThemeService themeService;
        private readonly IEditDefinitionAttributesInSyncService editDefinitionAttributesInSyncService;
        private readonly IModelGenerator modelGenerator;
        private readonly IAnalyticsService analyticsService;
        private readonly IFindResultsPaneService findResultsPaneService;
        private readonly IAppService appService;
        /// <summary>
        /// reImport checks compatibility and breaking changes when a document is updated from a
        /// file; reader parses and validates that file.
        /// </summary>
        private readonly IReImport reImport;
        private readonly IImport importService;
        private readonly IReader reader;

        private readonly ICharValidations charValidations;

        /// <summary>
        /// Shows the attribute list of whichever event row is selected in eventGrid; apart from the
        /// empty reset in UpdateMainLayout, FillAttributes is what feeds it rows.
        /// </summary>
        private GridView attributeGrid;
        private GridView eventGrid;

        /// <summary>
        /// Event Add starts enabled; Edit and Delete start disabled and are switched by
        /// UpdateDefinitionButtons when the event selection changes.
        /// </summary>
        private Button eventAdd, eventEdit, eventDelete;
        /// <summary>
        /// Attribute Add follows the event selection; Edit, Delete and the move buttons follow the
        /// attribute selection and are also disabled whenever no event is selected.
        /// </summary>
        private Button attributeAdd, attributeEdit, attributeDelete, attributeMoveUp, attributeMoveDown;

        /// <summary>
        /// Read-only boxes; their text changes only through the Edit... dialogs and
        /// UpdateMainLayout.
        /// </summary>
        private TextBox serviceNameTextBox;
        private TextBox eventNamePrefixTextBox;

        /// <summary>
        /// Created in Implementation(); UpdateMainLayout sets their rows and whether their Add
        /// button is enabled.
        /// </summary>
        private CrudGrid<IServiceOperation> publishEventGrid;
        private CrudGrid<IServiceOperation> SubscribeEventGrid;
        /// <summary>
        /// Passed to AddImplementationView when an implementation is added.
        /// </summary>
        private readonly IEventImplementationService eventImplementationService;

        public ServiceDocumentView(ServiceDocumentController controller,
            IEditDefinitionAttributesInSyncService editDefinitionAttributesInSyncService,
            IMessageBoxService messageBoxService, IThemeService themeService,IImport importService, IReader reader,
            IReImport reImport, IAppService appService, IFindResultsPaneService findResultsPaneService,
            IAnalyticsService analyticsService,
            IModelGenerator modelGenerator, ICharValidations charValidations,
            IEventImplementationService eventImplementationService)
        {
            this.controller = controller;
            this.editDefinitionAttributesInSyncService = editDefinitionAttributesInSyncService;
            this.messageBoxService = messageBoxService;
            this.themeService = themeService;
            this.modelGenerator = modelGenerator;
            this.charValidations = charValidations;
            this.eventImplementationService = eventImplementationService;

            this.analyticsService = analyticsService;
            this.findResultsPaneService = findResultsPaneService;
            this.appService = appService;
            this.reImport = reImport;
            this.importService = importService;
            this.reader = reader;
            // Built before the tabs because the Documentation tab content and the General tab
            // click handler both use it.
            genericEditView = new GenericEditView(controller.model, themeService);

            generalTab = new TabPage { Text = "General" };

            // The General tab stacks General(), Definition() and ExportImport() top to bottom.
            // General() creates the text boxes and Definition() the event and attribute grids that
            // UpdateMainLayout touches at the end of this constructor.
            var stackLayout = new StackLayout { Padding = new Padding(6) };
            stackLayout.Items.Add(
                new StackLayoutItem(General(), expand: false) { Expand = false }
            );
            // Only the definition section expands vertically, so the header and the export button
            // keep their natural height.
            stackLayout.Items.Add(new StackLayoutItem(Definition(), expand: false) { Expand = true });

            stackLayout.Items.Add(new StackLayoutItem(ExportImport(), expand: false){Expand = false});

            stackLayout.HorizontalContentAlignment = HorizontalAlignment.Stretch;
            stackLayout.VerticalContentAlignment = VerticalAlignment.Stretch;
            stackLayout.Width = 600;

            generalTab.Content = stackLayout;
            // Clicking the General tab commits pending Documentation edits through the generic
            // edit view, but only when this service can edit its definition.
            generalTab.Click += (_, _) =>
            {
                if (this.controller.CanEditDefinition)
                {
                    genericEditView.SyncProperties("edit documentation");
                }
            };
            // Summary and Description are read-only when the definition can't be edited, and their
            // setters write straight back to the controller. The created models are stored in
            // fields so later refreshes can overwrite the shown values.
            var documentation = new TabPage
            {
                Text = "Documentation",
                Content = genericEditView.GetStackLayoutFromProperties(new[]
                {
                    editPropertyModelSummary = new EditPropertyModel<string>("Summary", GenericEditType.String,
                        this.controller.Summary,
                        newValue => { this.controller.Summary = newValue; }, null,null,!controller.CanEditDefinition),
                    editPropertyModelDescription = new EditPropertyModel<string>("Description",
                        GenericEditType.TextArea, this.controller.Description,
                        newValue => { this.controller.Description = newValue; }, null,null,!controller.CanEditDefinition)
                })
            };

            var tabs = new StackLayoutItem(new TabControl { Pages = { generalTab, documentation } }, expand: false)
                { Expand = true };
            // Implementation() also creates publishEventGrid and SubscribeEventGrid, which
            // UpdateMainLayout needs, so it has to run before the call at the end of this
            // constructor.
            implementationItem = new StackLayoutItem(Implementation(), expand: false);
            var container = new StackLayout
            {
                Items = { tabs, implementationItem },
                HorizontalContentAlignment = HorizontalAlignment.Stretch,
                VerticalContentAlignment = VerticalAlignment.Stretch,
                Spacing = 6
            };

            // The implementation group box is created hidden; it is shown here only when the
            // controller asks for implementation grids, and UpdateMainLayout repeats this decision
            // on each refresh.
            if (controller.ShouldShowImplementationGrids)
            {
                implementationItem.Control.Visible = true;
            }


            Content = new Scrollable
            {
                Content = container,
                Padding = new Padding(6),

            };

            // Loads the current controller state into the controls; it must run last because it
            // dereferences grids and text boxes created by the builder methods above.
            UpdateMainLayout();
        }

        /// <summary>
        /// Root control of this view, also used through ModalRoot as the parent of the modal
        /// dialogs opened here.
        /// </summary>
        public Control Content { get; }

        private Control ModalRoot => Content;

        /**
         * Use these two methods only when the exact object type is needed.
         */
        public ServiceDocumentFromImportController ControllerAsImporter => controller as ServiceDocumentFromImportController;
        /// <summary>
        /// Both properties return null when the controller is not of the named type; the
        /// definition-editing handlers call through the owner form and the update path through the
        /// importer form.
        /// </summary>
        public ServiceDocumentOwnerController ControllerAsOwner => controller as ServiceDocumentOwnerController;

        /// <summary>
        /// Re-reads the controller after a change: implementation visibility, Add availability,
        /// name and prefix, event and implementation grids, the selected event's attributes and the
        /// documentation fields. It is the callback handed to most dialogs and controller
        /// operations in this view.
        /// </summary>
        public void UpdateMainLayout()
        {
            // Visibility is set in both directions so a controller change can hide the section
            // again.
            if (controller.ShouldShowImplementationGrids)
            {
                implementationItem.Control.Visible = true;
            }
            if (!controller.ShouldShowImplementationGrids)
            {
                implementationItem.Control.Visible = false;
            }

            // Add only makes sense while some defined event still lacks an implementation of that
            // kind; with none left the button is disabled.
            publishEventGrid.AddButtonEnabled = controller.PublishEventsWithoutImplementation.Any();
            SubscribeEventGrid.AddButtonEnabled = controller.SubscribeEventsWithoutImplementation.Any();

            serviceNameTextBox.Text = controller.ServiceName;
            eventNamePrefixTextBox.Text = controller.EventNamePrefix;

            // The selected index is captured before DataStore is replaced so the same row position
            // can be reselected after the refresh.
            var selectedRow = eventGrid.SelectedRow;
            eventGrid.DataStore = controller.Messages;

            publishEventGrid.SetData(controller.PublishOperations);

            SubscribeEventGrid.SetData(controller.SubscribeOperations);

            // Attributes are cleared first so they stay empty when no event row can be restored.
            attributeGrid.DataStore = Array.Empty<object>();
            if (controller.Messages.Any())
            {
                // Restores by position, not identity. Example: with row 1 selected and three
                // messages, row 1 is reselected and its attributes loaded; if a deletion left one
                // message, the bounds check below skips FillAttributes and the attribute grid
                // stays empty.
                if (selectedRow >= 0)
                {
                    eventGrid.SelectRow(selectedRow);
                }

                // Materialized so the captured index can be bounds-checked and used as a list
                // index.
                var eventMessages = controller.Messages.ToList();
                if (selectedRow >= 0 && selectedRow < eventMessages.Count)
                {
                    FillAttributes(eventMessages[selectedRow]);
                }
            }

            // Pushes Summary and Description into the Documentation tab so it reflects the
            // controller after each refresh.
            genericEditView.SetPropertyValue(controller.Summary, editPropertyModelSummary);
            genericEditView.SetPropertyValue(controller.Description, editPropertyModelDescription);
        }

        /// <summary>
        /// Called when an element is focused from elsewhere. If that element is out of sync with
        /// its event definition, this offers to resolve it; only a service that owns its
        /// definition has one to resolve against.
        /// </summary>
        public void OnFocusElement(IElement element)
        {
            // Operation sync only applies when this service can edit its definition; the
            // definition is looked up by the operation's message name among the owner's editable
            // messages.
            if (element is IServiceOperation serviceOperation && controller.CanEditDefinition)
            {
                var message = ControllerAsOwner.EditableMessages.FirstOrDefault(i => i.MessageName == serviceOperation.MessageName);
                if (message == null)
                {
                    // An operation whose message has no editable definition is treated as an
                    // inconsistent model and ends the focus handling with an exception.
                    throw new InvalidOperationException("Couldn't find event model for operation implementation");
                }

                // Compares the definition's attributes with the operation's entity; an empty
                // result means there is nothing to resolve.
                var outOfSyncDetails = SyncAttributes.CheckAttributesForBusinessEventInSync(controller.document,
                    message,
                    serviceOperation.Entity).ToList();

                if (!outOfSyncDetails.Any())
                {
                    // Leaves the whole method, so the enum check below is not reached for an
                    // operation that is in sync.
                    return;
                }

                // Opens the resolution flow parented to this view and refreshes the screen through
                // UpdateMainLayout when it completes.
                editDefinitionAttributesInSyncService.ResolveOutOfSyncByOperation(
                    ModalRoot,
                    controller.model,
                    controller.document,
                    serviceOperation,
                    message,
                    outOfSyncDetails,
                    UpdateMainLayout);
            }

            // Enum sync runs whenever the document has a definition, whether or not this service
            // can edit it, and checks only the focused message.
            if (controller.document.Definition != null)
            {
                if (element is IMessage message)
                {
                    var outOfSyncEnums = SyncEnums.GetOutOfSyncEnums(new List<IMessage>
                    {
                        message
                    });
                    // The list is passed on without an emptiness check here, unlike the attribute
                    // path above.
                    editDefinitionAttributesInSyncService.ResolveOutOfSyncEnums(ModalRoot, controller.model, controller.document, message, outOfSyncEnums, UpdateMainLayout);
                }
            }
        }

        /// <summary>
        /// Null when no row is selected, because the as-cast of a missing item yields null;
        /// EditEvent and FillAttributes accept that null.
        /// </summary>
        private EventDefinitionModel SelectedEventDefinition => eventGrid.SelectedItem as EventDefinitionModel;

        private AttributeDefinitionModel SelectedAttributeDefinition =>
            attributeGrid.SelectedItem as AttributeDefinitionModel;

        /// <summary>
        /// Creates all event and attribute buttons before the sections place them, and builds
        /// AttributesSection before BusinessEventsSection, because the latter preselects the first
        /// event, which fills attributeGrid and toggles the attribute buttons.
        /// </summary>
        private StackLayout Definition()
        {
            eventAdd = new ToolBarButton((_, _) => AddEventDefinition())
                { Text = "Add", Image = themeService.Add};
            eventEdit = new ToolBarButton((_, _) => EditEvent(SelectedEventDefinition))
            {
                Text = "Edit", ID = "EditEvent", Image = themeService.Edit,Enabled = false
            };
            eventDelete = new ToolBarButton((_, _) =>
                {
                    // Removes the event together with its channel and operations, then refreshes
                    // so both the definition and the implementation grids drop it.
                    ControllerAsOwner.DeleteEventChannelAndOperations(SelectedEventDefinition);
                    UpdateMainLayout();
                })
                { Text = "Delete", ID = "DeleteEvent", Image = themeService.Clear,Enabled = false };

            // FillAttributes is handed over as the callback so the attribute grid is reloaded from
            // the updated event after the dialog.
            attributeAdd = new ToolBarButton((_, _) =>
            {
                ControllerAsOwner.AddAttributeDefinition(ModalRoot, FillAttributes, SelectedEventDefinition);
            })
                { Text = "Add", Image = themeService.Add,Enabled = false };
            attributeEdit = new ToolBarButton((_, _) =>
            {
                ControllerAsOwner.EditAttributeDefinition(SelectedAttributeDefinition, ModalRoot, FillAttributes, SelectedEventDefinition);
            })
                { Text = "Edit", Image = themeService.Edit,Enabled = false };
            attributeDelete = new ToolBarButton((_, _) =>
                {
                    ControllerAsOwner.DeleteAttributeDefinition(ModalRoot, SelectedAttributeDefinition, FillAttributes,
                        SelectedEventDefinition);
                })
                { Text = "Delete", Image = themeService.Clear, Enabled = false };
            // The row is remembered before the move and the callback selects the row above it, so
            // moving row 2 up leaves row 1 selected, following the attribute.
            attributeMoveUp = new ToolBarButton((_, _) =>
            {
                var initialSelectedRow = attributeGrid.SelectedRow;
                ControllerAsOwner.MoveAttribute(SelectedAttributeDefinition, SelectedEventDefinition,
                    -1, () => { attributeGrid.SelectRow(initialSelectedRow - 1); });
            })
                { Text = "Move up", Image = themeService.MoveUp, Enabled = false };
            // Passes +1 as the offset and, after MoveAttribute returns, selects the row below the
            // starting one, so moving row 2 down leaves row 3 selected.
            attributeMoveDown = new ToolBarButton((_, _) =>
            {
                var initialSelectedRow = attributeGrid.SelectedRow;
                ControllerAsOwner.MoveAttribute(SelectedAttributeDefinition, SelectedEventDefinition,
                    1, () => { attributeGrid.SelectRow(initialSelectedRow - 1); });
                attributeGrid.SelectRow(initialSelectedRow + 1);
            })
                { Text = "Move down", Image = themeService.MoveDown, Enabled = false };

            var attributesSection = AttributesSection();

            // Events and attributes sit side by side, each expanding to share the available width.
            var section = new StackLayout
            {
                Items =
                {
                    new StackLayoutItem{Control = new Panel{Content =BusinessEventsSection(), Padding =
                        new Padding(0,0, 5, 0)},Expand = true},
                    new StackLayoutItem(){Control = attributesSection,Expand = true}
                },
                Orientation = Orientation.Horizontal,
                VerticalContentAlignment = VerticalAlignment.Stretch,
                HorizontalContentAlignment = HorizontalAlignment.Stretch,
                Padding = new Padding(0,5,0,5),
            };
            var layout = new StackLayout
            {
                Items =
                {
                    new StackLayoutItem(section, expand: false) { Expand = true },
                },
                Orientation = Orientation.Vertical,
                HorizontalContentAlignment = HorizontalAlignment.Stretch,
                Padding = new Padding(0, 5, 0, 0)
            };
            // Only a service that can edit its definition exports a document, so only it gets the
            // note about what the AsyncAPI document will include.
            if (controller.CanEditDefinition)
            {
                layout.Items.Add(new StackLayoutItem
                {
                    Control = themeService.CreateInformationSection("Everything specified above will be included in the " +
                                                                    "AsyncAPI document.  Other apps can use the service by importing an AsyncAPI document."),
                    Expand = false
                });
                    
            }

            return layout;
        }

        private GroupBox BusinessEventsSection()
        {
            var eventToolBar = new StackLayout
            {
                Items = { eventAdd, eventEdit, eventDelete },
                Style = "ToolBarStyle"
            };
            // The grid gets its rows here already because the preselection below reads
            // controller.Messages before UpdateMainLayout first runs.
            eventGrid = themeService.CreateStyledGrid<EventDefinitionModel>();
            eventGrid.DataStore = controller.Messages;

            // Double-click editing is wired only for services that can edit their definition.
            if (controller.CanEditDefinition)
            {
                eventGrid.MouseDoubleClick += (_, _) => EditEvent(SelectedEventDefinition);
            }
            eventGrid.Columns.Add(new GridColumn
            {
                DataCell = new TextBoxCell
                {
                    Binding = Binding.Property<EventDefinitionModel, string>(message => message.EventName)
                },
                HeaderText = "Name",
                Expand = true,
                Resizable = false
            });

            // Maps the two flags to a label. Example: CanPublish true and CanSubscribe false gives
            // Publish; only CanSubscribe gives Subscribe; neither gives -; both give Publish,
            // Subscribe.
            Func<EventDefinitionModel, string> formatClientAppsCan = message =>
                !message.CanPublish || !message.CanSubscribe ?
                !message.CanPublish ? (!message.CanSubscribe ? "-" : "Subscribe") : "Publish" : "Publish, Subscribe";

            eventGrid.Columns.Add(new GridColumn
            {
                DataCell = new TextBoxCell
                {
                    Binding = Binding.Property<EventDefinitionModel, string>(message =>
                        formatClientAppsCan(message))
                },
                HeaderText = controller.CanEditDefinition ? "Other apps can" : "This app can",
                Expand = true,
                Resizable = false
            });

            // Selects the first event so its attributes show at once and the toolbar matches; with
            // no messages nothing is selected and the buttons keep their initial states.
            if (controller.Messages.Any())
            {
                eventGrid.SelectRow(0);
                FillAttributes(controller.Messages.First());
                UpdateDefinitionButtons();
            }

            // Registered after the preselection, so each later selection change reloads attributes
            // and button states.
            eventGrid.SelectionChanged += (_, _) => UpdateDefinitionButtons();

            // When the definition is read-only the toolbar item gets a null control, so only the
            // grid is shown.
            var section = new StackLayout
            {
                Padding = new Padding(5),
                Items =
                {
                    new StackLayoutItem(controller.CanEditDefinition ? eventToolBar : null, expand: false) { Expand = false },
                    new StackLayoutItem(eventGrid, expand: false) { Expand = true }
                },
                HorizontalContentAlignment = HorizontalAlignment.Stretch,
                VerticalContentAlignment = VerticalAlignment.Stretch
            };

            return new GroupBox
            {
                Content = section,
                ID = "EventDefinitions",
                Text = controller.CanEditDefinition ? "Business event definitions" : "All business events defined in the service"
            };
        }

        /// <summary>
        /// Reloads attributes for the selection, clearing them when nothing is selected, and
        /// enables event Edit, Delete and attribute Add for a selected row. With no row it also
        /// disables attribute Edit, Delete and the move buttons, since the attribute grid has just
        /// been emptied.
        /// </summary>
        private void UpdateDefinitionButtons()
        {
            FillAttributes(SelectedEventDefinition);
            if (eventGrid.SelectedRow > -1)
            {
                attributeAdd.Enabled = true;
                eventEdit.Enabled = true;
                eventDelete.Enabled = true;
            }
            else
            {
                attributeAdd.Enabled = false;
                eventEdit.Enabled = false;
                eventDelete.Enabled = false;
                attributeDelete.Enabled = false;
                attributeEdit.Enabled = false;
                attributeMoveUp.Enabled = false;
                attributeMoveDown.Enabled = false;
            }
        }

        private GroupBox AttributesSection()
        {
            var attributeToolbar = new StackLayout
            {
                Items = { attributeAdd, attributeEdit, attributeDelete,attributeMoveUp, attributeMoveDown },
                Style = "ToolBarStyle"
            };
            // Created here, before BusinessEventsSection runs, because that section fills this
            // grid during its preselection.
            attributeGrid = themeService.CreateStyledGrid<AttributeDefinitionModel>();
            if (controller.CanEditDefinition)
            {
                attributeGrid.MouseDoubleClick += (_, _) =>
                    ControllerAsOwner.EditAttributeDefinition(SelectedAttributeDefinition, ModalRoot, FillAttributes,
                        SelectedEventDefinition);
                // The four attribute action buttons follow whether an attribute row is selected;
                // in read-only mode no handler is attached and they stay disabled.
                attributeGrid.SelectionChanged += (_, _) =>
                {
                    if (attributeGrid.SelectedRow > -1)
                    {
                        attributeDelete.Enabled = true;
                        attributeEdit.Enabled = true;
                        attributeMoveUp.Enabled = true;
                        attributeMoveDown.Enabled = true;
                    }
                    else
                    {
                        attributeDelete.Enabled = false;
                        attributeEdit.Enabled = false;
                        attributeMoveUp.Enabled = false;
                        attributeMoveDown.Enabled = false;
                    }
                };
            }

            attributeGrid.Columns.Add(new GridColumn
            {
                DataCell = new TextBoxCell
                {
                    Binding = Binding.Property<AttributeDefinitionModel, string>(
                        attribute => attribute.Name)
                },
                HeaderText = "Name",
                Expand = true,
                Resizable = false
            });

            attributeGrid.Columns.Add(new GridColumn
            {
                DataCell = new TextBoxCell
                {
                    Binding = Binding.Property<AttributeDefinitionModel, string>(attribute =>
                        attribute.Type.DisplayName)
                },
                HeaderText = "Type",
                Expand = true,
                Resizable = false
            });
            var section = new StackLayout
            {
                Padding = new Padding(5),
                Items =
                {
                    new StackLayoutItem(controller.CanEditDefinition ? attributeToolbar : null, expand: false)
                        { Expand = false },
                    new StackLayoutItem(attributeGrid, expand: false) { Expand = true }
                },
                HorizontalContentAlignment = HorizontalAlignment.Stretch,
                VerticalContentAlignment = VerticalAlignment.Stretch
            };
            return new GroupBox
            {
                Content = section,
                Text = "Details of business event",
                ID = "Attributes"
            };
        }

        /// <summary>
        /// Opens the edit dialog for one event definition; a null model, as when nothing is
        /// selected, does nothing.
        /// </summary>
        private void EditEvent(EventDefinitionModel message)
        {
            if (message == null)
            {
                return;
            }

            // Checks for entity sync conflicts first; when the prompt returns false the edit
            // dialog is not opened.
            var continueOperation = editDefinitionAttributesInSyncService.PromptForEntitySyncConflicts(ModalRoot, controller.model,
                controller.document,
                ControllerAsOwner.EventDefinitionToMessage(message),
                UpdateMainLayout);

            if (!continueOperation)
            {
                return;
            }

            // After a save, reselects the row whose event name matches the edited model's name
            // before refreshing, so UpdateMainLayout restores that row and its attributes.
            var triggerUpdaterController = ControllerAsOwner.CreateEventEditController(message, () =>
            {
                eventGrid.SelectedRow = controller.Messages.FindIndex(i => i.EventName == message.EventName);
                UpdateMainLayout();
            });
            var editDefinitionView = new BusinessEventDefinitionViewBase(ModalRoot, triggerUpdaterController);
            editDefinitionView.ShowDialog();
        }

        /// <summary>
        /// Opens the add dialog; its callback selects the last row, Count minus one, before
        /// refreshing. Example: four messages after adding gives row 3.
        /// </summary>
        private void AddEventDefinition()
        {
            var triggerUpdaterController = ControllerAsOwner.CreateEventAddController(() =>
            {
                eventGrid.SelectedRow = controller.Messages.Count() - 1;
                UpdateMainLayout();
            });
            var addDefinitionView = new BusinessEventDefinitionViewBase(ModalRoot, triggerUpdaterController);
            addDefinitionView.ShowDialog();
        }

        /// <summary>
        /// Accepts null and then shows no attributes; the cast lets the attribute list be assigned
        /// as object rows.
        /// </summary>
        private void FillAttributes(EventDefinitionModel messageRow)
        {
            attributeGrid.DataStore = (IEnumerable<object>)messageRow?.AttributeList ?? Array.Empty<object>();
        }

        /// <summary>
        /// One button, chosen by CanEditDefinition: a service that can't edit its definition
        /// updates it from a YAML file, one that can exports its document.
        /// </summary>
        private StackLayout ExportImport()
        {
            var button = !controller.CanEditDefinition
                ? new Button((_, _) => UpdateContract(ModalRoot)) {Text = "Update AsyncAPI Document", Image = themeService.Update}
                : new Button((_, _) => ControllerAsOwner.ExportContract()) {Text = "Export AsyncAPI Document", Image = themeService.Export};

            return new StackLayout
            {
                Padding = new Padding(5, 5, 5, 0),
                Items =
                {
                    new Panel{Content = button,Padding = new Padding(0,0,0,5)}
                },
                HorizontalContentAlignment = HorizontalAlignment.Right
            };
        }

        /// <summary>
        /// Only a confirmed file dialog leads to an import; cancelling does nothing.
        /// </summary>
        private void UpdateContract(Control modalRoot)
        {
            var openFileDialog = new OpenFileDialog
            {
                Title = "Import Service Document (AsyncAPI)",
                Filters = { new FileFilter("YAML file", ".yaml") }
            };

            if (openFileDialog.ShowDialog(modalRoot) == DialogResult.Ok)
            {
                ImportContract(openFileDialog.FileName, modalRoot);
            }
        }

        /// <summary>
        /// A false result from the reader stops the update without a message here; an
        /// AsyncApiReaderException is shown as an error, and other exceptions propagate.
        /// </summary>
        private void ImportContract(string fileName, Control modalRoot)
        {
            try
            {
                if (reader.TryImportContractFromFileAndValidate(fileName, out var result))
                {
                    ReImportContract(result.definitionModel, result.contract, modalRoot);
                }
            }
            catch (AsyncApiReaderException e)
            {
                messageBoxService.ShowError(e.Message);
            }
        }

        /// <summary>
        /// Runs in a fixed order: compatibility check, breaking-change detection, user
        /// confirmation, the controller's re-import with the matching change step, file-system sync
        /// and a confirmation message. Each rejection returns before the re-import is called.
        /// </summary>
        private void ReImportContract(DefinitionModel definitionModel, string contract, Control modalRoot)
        {
            if (!reImport.IsContractCompatibleForReImport(controller.document, definitionModel,
                    out var incompatibleReason))
            {
                // The reason is followed by a general sentence, separated by the \n\r characters.
                messageBoxService.ShowError(incompatibleReason +
                                            "\n\r" +
                                            "The document can't be imported in this Business event service.");
                return;
            }

            // Breaking changes are computed against the current document before re-import, because
            // the callback passed below applies exactly this list.
            var breakingChanges = reImport.GetBreakingChangesCommands(controller.document, definitionModel);
            if (breakingChanges.Any())
            {
                if (!DoesUserAgreeOnBreakingChanges(breakingChanges, modalRoot))
                {
                    return;
                }

                // The callback applies the breaking-change commands to the model; when there are
                // none an empty callback is passed instead.
                ControllerAsImporter.ReImportContract(contract, definitionModel, 
                    () => reImport.ApplyChanges(controller.model, breakingChanges));
            }
            else
            {
                ControllerAsImporter.ReImportContract(contract, definitionModel, () => { });
            }

            // Runs after both branches so the project files match the updated document before the
            // success message appears.
            appService.SynchronizeWithFileSystem(controller.model);
            messageBoxService.ShowInformation("Document updated");
        }

        /// <summary>
        /// Shows the formatted list of breaking changes in an OK/Cancel dialog and returns that
        /// dialog's result.
        /// </summary>
        private bool DoesUserAgreeOnBreakingChanges(List<IReImportCommand> breakingChanges, Control modalRoot)
        {
            return DialogBuilder.ShowOkCancelDialog(modalRoot, "Are you sure?", new List<Control>
            {
                new Label
                {
                    Text = reImport.FormatWarning(breakingChanges)
                }
            }, () => true);
        }

        /// <summary>
        /// Builds the name and prefix rows; values sit in read-only boxes and are changed only
        /// through modal dialogs.
        /// </summary>
        private GroupBox General()
        {
            var lblServiceName = new Panel{Content = new Label{Text = "Service name", Width = 145}, Padding = new Padding(0, 4, 0, 0)};
            serviceNameTextBox = new TextBox
            {
                Text = controller.ServiceName,
                ID = "Service name",
                BackgroundColor = themeService.InputBoxBackgroundColorReadOnly, 
                ShowBorder = true,
                ReadOnly = true, 
                TextColor = themeService.DefaultTextColor
            };

            var btnChangeServiceName = new Panel {Content=new Button((_, _) => EditServiceName()) {Text = "Edit...", Width = 75,BackgroundColor = themeService.BackgroundColorCells},Padding = new Padding(6, 0, 0, 0)};

            var lblEventNamePrefix = new StackLayout
            {
                Items =
                {
                    new StackLayoutItem(new Label{Text = "Event name prefix"}),
                    new StackLayoutItem(new ImageView{Height = 15, Width = 15, Image = themeService.Information, ToolTip = "Once defined, Event Name Prefix will be added as a prefix to all events in this service."})
                },
                Width = 145,
                Orientation = Orientation.Horizontal,
                Padding = new Padding(0, 4, 0, 0)
            };

            eventNamePrefixTextBox = new TextBox
            {
                Text = controller.EventNamePrefix,
                ID = "Event prefix",
                BackgroundColor = themeService.InputBoxBackgroundColorReadOnly,
                ShowBorder = true,
                ReadOnly = true,
                TextColor = themeService.DefaultTextColor
            };

            var btnEventNamePrefixName = new Panel { Content = new Button((_, _) => EditEventPrefixName()) { Text = "Edit...", Width = 75, BackgroundColor = themeService.BackgroundColorCells }, Padding = new Padding(6, 0, 0, 0) };

            // The Edit button is left out when the definition is read-only; bottom padding is 0
            // when the prefix row follows beneath and 6 when the name row stands alone.
            var generalLayout = new StackLayout
            {
                Items =
                {
                    new StackLayoutItem(lblServiceName, expand: false) { Expand = false },
                    new StackLayoutItem(serviceNameTextBox, expand: false) { Expand = true },
                    new StackLayoutItem(controller.CanEditDefinition ? btnChangeServiceName : null, expand: false) { Expand = false }
                },
                Orientation = Orientation.Horizontal,
                Padding = new Padding(6, 6, 6, controller.CanEditDefinition ? 0 : 6)
            };

            var eventPrefixLayout = new StackLayout
            {
                Items =
                {
                    new StackLayoutItem(lblEventNamePrefix, expand: false) { Expand = false },
                    new StackLayoutItem(eventNamePrefixTextBox, expand: false) { Expand = true },
                    new StackLayoutItem(btnEventNamePrefixName, expand: false) { Expand = false }
                },
                Orientation = Orientation.Horizontal,
                Padding = new Padding(6)
            };

            // The prefix row appears only for services that can edit their definition, so its Edit
            // button needs no separate check.
            var container = new StackLayout
            {
                Items =
                {
                    generalLayout,
                    controller.CanEditDefinition ? eventPrefixLayout : null
                },
                HorizontalContentAlignment = HorizontalAlignment.Stretch
            };

            return new GroupBox
            {
                Content = container,
                Text = "General"
            };
        }

        /// <summary>
        /// Edits the service name in a modal; the setter updates both the text box and the
        /// controller, and the validator below returns false to reject a value.
        /// </summary>
        private void EditServiceName()
        {
            GenericEditView.ShowModal(ModalRoot, "Edit service name", new[]
            {
                new EditPropertyModel<string>("Service name", GenericEditType.String, controller.ServiceName,
                    newValue =>
                    {
                        serviceNameTextBox.Text = newValue;
                        controller.ServiceName = newValue;
                    },
                    null,
                    potentialNewServiceName =>
                    {
                        // Collects other service documents in the model that own their definition
                        // and whose trimmed service name equals the candidate ignoring case.
                        // Example: another owner named " Orders " blocks the candidate "orders".
                        var serviceNameUsedInModel = modelGenerator
                            .GetAllServiceDocuments(controller.model.Root)
                            .Except(new[] { controller.document })
                            .Where(i => i.IsOwnerOfDefinition())
                            .Where(i =>
                                i.Definition != null &&
                                i.Definition.ServiceName.Trim()
                                    .Equals(potentialNewServiceName, StringComparison.OrdinalIgnoreCase)).ToList();

                        var validationStatus = charValidations.CheckAndWarnNotBlankStartsWithLetterAndContainsOnlyLettersDigitsAndUnderscores(
                            potentialNewServiceName,
                            "The service name");

                        // A NotValid format result rejects the value before the duplicate list is
                        // looked at.
                        var invalidValue = validationStatus == CharValidations.ValidationResult.NotValid;
                        if (invalidValue)
                        {
                            return false;
                        }

                        // Duplicates are reported with the full qualified names of each
                        // conflicting document.
                        if (serviceNameUsedInModel.Any())
                        {
                            messageBoxService.ShowError("Service name already in use in " +
                                                        string.Join(", ", serviceNameUsedInModel
                                                            .Select(i => i.QualifiedName.FullName)));
                            return false;
                        }

                        return true;
                    }, false)
            }, controller.model, themeService);
        }

        /// <summary>
        /// The prefix edit has no validator. After setting it, the event grid's data store is
        /// reassigned so its rows are read again from controller.Messages.
        /// </summary>
        private void EditEventPrefixName()
        {
            GenericEditView.ShowModal(ModalRoot, "Event name prefix", new[]
            {
                new EditPropertyModel<string>("Event name prefix", GenericEditType.String, controller.EventNamePrefix, newValue =>
                {
                    eventNamePrefixTextBox.Text = newValue;
                    controller.EventNamePrefix = newValue;
                    eventGrid.DataStore = controller.Messages;
                }, null,null, false)
            }, controller.model, themeService);
        }
        /// <summary>
        /// composerEdit is true for services that can't edit their definition: only they get Add
        /// and Delete actions on the implementation grids, while Edit is passed in both cases.
        /// </summary>
        private GroupBox Implementation()
        {
            var composerEdit = !controller.CanEditDefinition;
            // The Add action opens AddImplementationView with the events still lacking a publish
            // implementation, listed at the moment the button is clicked.
            publishEventGrid = new CrudGrid<IServiceOperation>(
                new CrudGridOperations<IServiceOperation>(
                    item => controller.EditPublishEvent(ModalRoot, item),
                    composerEdit ? () => { new AddImplementationView(ModalRoot, controller.model, controller.document, eventImplementationService,
                                    controller.PublishEventsWithoutImplementation.ToList(), OperationAction.Publish,
                                    analyticsService, messageBoxService, modelGenerator, themeService); } : null,
                    composerEdit ? controller.DeleteOperationImplementation : null
                ),
                title: "Publish", themeService );
            
            SubscribeEventGrid = new CrudGrid<IServiceOperation>(
                new CrudGridOperations<IServiceOperation>(
                item => controller.EditSubscribeEvent(ModalRoot, item),
                composerEdit ? () => { new AddImplementationView(ModalRoot, controller.model, controller.document, eventImplementationService,
                                controller.SubscribeEventsWithoutImplementation.ToList(), OperationAction.Subscribe,
                                analyticsService, messageBoxService, modelGenerator, themeService); } : null,
                composerEdit ? controller.DeleteOperationImplementation : null
            ),
                title: "Subscribe", themeService);

        var body = new StackLayout
            {
                Items =
                {
                    new StackLayoutItem(
                        new StackLayout
                        {
                            Items =
                            {
                                new StackLayoutItem{Control = new Panel{Content = publishEventGrid.CreateComponents(),Padding = new Padding(0,0, 5, 5)},Expand = true},
                                new StackLayoutItem{Control = new Panel{Content =SubscribeEventGrid.CreateComponents(),Padding = new Padding(0,0, 0, 5)},Expand = true}
                            },
                            Orientation = Orientation.Horizontal,
                            VerticalContentAlignment = VerticalAlignment.Stretch,
                            HorizontalContentAlignment = HorizontalAlignment.Stretch,
                            Padding = new Padding(0,5,0,0),
                        }, expand: false) {Expand = true}
                },
                Orientation = Orientation.Vertical,
                HorizontalContentAlignment = HorizontalAlignment.Stretch,
                VerticalContentAlignment = VerticalAlignment.Stretch,
                Width = 1,
                Padding = new Padding(0, 5, 0, 0)
            };

            if (controller.CanEditDefinition)
            {
                body.Items.Add(new StackLayoutItem
                {
                    Control = themeService.CreateInformationSection(
                        "To add or delete what this business event service implements, please edit the event definition."),
                    Expand = false
                });
            }

            // Starts hidden; the constructor and UpdateMainLayout make it visible when the
            // controller requests implementation grids.
            var groupBox = new GroupBox
            {
                Visible = false,
                Content = body,
                Text = controller.CanEditDefinition ? "This business event service implements" : "Business events used in this app",
                Padding = new Padding(6),
                Height = 250,
                Width = 600
            };

            // Columns are added once the CrudGrid components exist; Add is enabled only while
            // events without an implementation remain.
            AddPublishColumns(publishEventGrid.Grid);
            AddSubscribeColumns(SubscribeEventGrid.Grid);
            publishEventGrid.AddButtonEnabled = controller.PublishEventsWithoutImplementation.Any();
            SubscribeEventGrid.AddButtonEnabled = controller.SubscribeEventsWithoutImplementation.Any();

            return groupBox;
        }

        private void AddPublishColumns(GridView publishEventGridView)
        {
            publishEventGridView.Columns.Add(new GridColumn
            {
                DataCell = new TextBoxCell
                    { Binding = Binding.Property<IServiceOperation, string>(operation => operation.MessageName) },
                HeaderText = "Name",
                Expand = true,
                Resizable = false
            });

            // Resolves the operation's entity reference on each cell read and shows its name next
            // to the icon from the controller.
            publishEventGridView.Columns.Add(new GridColumn
            {
                DataCell = new ImageTextCell
                {
                    ImageBinding =
                        Binding.Property<IServiceOperation, Image>(operation => controller.GetNPEIcon()),
                    TextBinding =
                        Binding.Property<IServiceOperation, string>(operation => operation.Entity.Resolve().Name)
                },
                HeaderText = "Entity",
                Expand = true,
                Resizable = false
            });
            // Resolves the entity when the click action is built and returns a closure that lists
            // its usages in the find results pane.
            publishEventGridView.Columns.Add(new GridColumn
            {
                DataCell = new IconButtonCell<IServiceOperation>
                {
                    GetImage = operation => themeService.Search,
                    GetClickAction = operation =>
                   {
                       var eventEntity = operation.Entity.Resolve();
                       return () => { findResultsPaneService.ShowUsagesOf(eventEntity); };
                   }
                },
                Expand = false,
                MaxWidth = 24,
                Resizable = false
            });
        }

        private void AddSubscribeColumns(GridView grid)
        {
            grid.Columns.Add(new GridColumn
            {
                DataCell = new TextBoxCell
                    { Binding = Binding.Property<IServiceOperation, string>(operation => operation.MessageName) },
                HeaderText = "Name",
                Expand = true,
                Resizable = false
            });

            grid.Columns.Add(new GridColumn
            {
                DataCell = new ImageTextCell
                {
                    ImageBinding =
                        Binding.Property<IServiceOperation, Image>(operation => controller.GetPEIcon()),
                    TextBinding =
                        Binding.Property<IServiceOperation, string>(operation => operation.Entity.Resolve().Name)
                },
                HeaderText = "Entity",
                Expand = true,
                Resizable = false
            });
            // Shows the handler microflow's name, or no text when the operation has no microflow
            // set.
            grid.Columns.Add(new GridColumn
            {
                DataCell = new ImageTextCell
                {
                    ImageBinding =
                        Binding.Property<IServiceOperation, Image>(operation => controller.GetMFIcon()),
                    TextBinding =
                        Binding.Property<IServiceOperation, string>(
                            operation => operation.Microflow == null ? null : operation.Microflow.Resolve().Name)
                },
                HeaderText = "Handler microflow",
                Expand = true,
                Resizable = false
            });
        }
    }
}
