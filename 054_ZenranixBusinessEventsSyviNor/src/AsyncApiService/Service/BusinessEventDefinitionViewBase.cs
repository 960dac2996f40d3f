/*
 * Builds and drives a two-page modal Eto.Forms dialog for defining or editing a business event,
 * handing every data change and decision to an EventDefinitionControllerBase. Page one edits the
 * event name, description and attribute list, and page two chooses what other apps and this
 * service may do with the event. Edits are written straight into controller.message as the user
 * types. Renaming also updates the matching entries in controller.allServiceOperations. The Next
 * and Previous buttons swap the dialog's Content. Page one is rebuilt on every visit, while page
 * two is built once and cached, so its checkbox states survive moving back and forth.
 */
using Eto.Forms;
using Zenranix.BusinessEvents.ZenranixBuildExtension.ContractParsing;
using Zenranix.BusinessEvents.SyviNor.AsyncApiService.Service.Controllers;
using Zenranix.BusinessEvents.SyviNor.EtoComponents;
using Zenranix.StudioPro.ExtensionsAPI.Model.BusinessEvents;
using System;
using System.Linq;
using System.Windows.Input;

namespace Zenranix.BusinessEvents.SyviNor.AsyncApiService.Service
{
    /// <summary>
    /// Owns the controls, layouts and event wiring for the dialog, while the controller performs
    /// attribute edits, checkbox rules and finishing or cancelling; create it, then call
    /// ShowDialog.
    /// </summary>
    public class BusinessEventDefinitionViewBase
    {
        /// <summary>
        /// A single Cancel button is shared by both pages and is also the dialog's AbortButton.
        /// </summary>
        protected Button cancelButton;
        /// <summary>
        /// Parent window passed to ShowModal.
        /// </summary>
        protected Control owner;
        protected EventDefinitionControllerBase controller;
        protected Dialog eventDefinitionDialog;
        /// <summary>
        /// Name last applied to the service operations; rename handling uses it to find the
        /// operations still carrying the old name.
        /// </summary>
        protected string eventName;

        // Layout page 1
        protected TextBox nameControl;
        protected TextArea descriptionControl;
        protected GridView attributesGrid;
        protected Button nextButton;
        /// <summary>
        /// The attribute toolbar buttons are recreated by every Page1Layout call and then placed in
        /// the panel by AttributesSection.
        /// </summary>
        private Button attributeAdd;
        private Button attributeEdit;
        private Button attributeDelete;
        private Button attributeMoveUp;
        private Button attributeMoveDown;

        // Layout page 2
        protected TextBox nameControlPage2;
        /// <summary>
        /// The client checkboxes are seeded from the message when page two is first built, and
        /// their changes go to controller.ClientCheckBoxClicked.
        /// </summary>
        protected CheckBox clientPublishEvents;
        protected CheckBox clientSubscribeEvents;
        /// <summary>
        /// The server checkboxes are set by ServiceImplementsSection and later changed only through
        /// the controller's callbacks.
        /// </summary>
        protected CheckBox serverPublishEvents;
        protected CheckBox serverSubscribeEvents;
        protected Button previousButton;
        protected Button doneButton;
        /// <summary>
        /// Cached page-two layout; it stays null until Next is first clicked.
        /// </summary>
        protected StackLayout page2Layout;
        /// <summary>
        /// Container of the server panels, passed to the controller; it stays null until page two
        /// is first built.
        /// </summary>
        protected StackLayout serviceImplementsLayout;

        /// <summary>
        /// Creates every control up front so the handlers below can refer to them, copies the
        /// message's name and description, builds the dialog with page one as its content, and then
        /// attaches the handlers.
        /// </summary>
        public BusinessEventDefinitionViewBase(Control owner, EventDefinitionControllerBase controller)
        {
            cancelButton = new Button { Text = "Cancel" };
            nameControl = new TextBox { Text = string.Empty };
            nameControl.ID = "EventName";
            descriptionControl = new TextArea { Text = string.Empty };
            descriptionControl.ID = "Description";
            nextButton = new Button { Text = "Next >" };
            nameControlPage2 = new TextBox { Text = $"", ShowBorder = true, ReadOnly = true };
            clientPublishEvents = new CheckBox { Text = $"Publish events", Width = 180, Checked = false };
            clientSubscribeEvents = new CheckBox { Text = $"Subscribe to events", Width = 180, Checked = false };
            serverPublishEvents = new CheckBox { Text = $"Publish events", Width = 180, Checked = false };
            serverSubscribeEvents = new CheckBox { Text = $"Subscribe to events", Width = 180, Checked = false };
            previousButton = new Button { Text = $"< Previous" };
            // Done starts disabled; only UpdateDoneButton, driven by the controller, turns it on.
            doneButton = new Button { Text = $"Done", Enabled = false };

            this.owner = owner;
            this.controller = controller;
            // These initial values are set before the TextChanged handlers are attached, so
            // loading them does not trigger the rename propagation below.
            nameControl.Text = controller.message.MessageName;
            descriptionControl.Text = controller.message.Description;
            eventName = controller.message.MessageName;
            eventDefinitionDialog = new Dialog
            {
                Title = controller.ViewTitle,
                Resizable = true,
                Width = 650,
                Height = 500,
                DefaultButton = nextButton,
                AbortButton = cancelButton,
                Style = "WindowDefaultStyle",
                Content = Page1Layout()
            };

            // On each keystroke, copies the new name to the message and the page-two mirror, and
            // renames every service operation still named eventName. Example: with eventName
            // "Order", typing "OrderX" renames the "Order" operations to "OrderX" and sets
            // eventName to "OrderX", so the next edit finds them again.
            nameControl.TextChanged += (sender, args) =>
            {
                controller.message.MessageName = ((TextBox)sender!).Text;
                nameControlPage2.Text = ((TextBox)sender!).Text;
                foreach (IServiceOperation operation in controller.allServiceOperations.FindAll(operation => operation.MessageName == eventName))
                {
                    operation.MessageName = ((TextBox)sender!).Text;
                }
                eventName = ((TextBox)sender!).Text;
            };
            descriptionControl.TextChanged += (sender, args) => controller.message.Description = ((TextArea)sender!).Text;
            // Next shows the cached page two; Previous rebuilds page one from the current message,
            // so the grid reflects any attribute changes.
            nextButton.Click += (c, d) => eventDefinitionDialog.Content = Page2Layout();
            previousButton.Click += (c, d) => eventDefinitionDialog.Content = Page1Layout();
            // Finishing receives the dialog and the two server checkbox states; whether the dialog
            // closes afterwards is up to the controller.
            doneButton.Click += (c, d) => controller.FinishEventDefinition(eventDefinitionDialog, serverPublishEvents.Checked!.Value, serverSubscribeEvents.Checked!.Value);
            cancelButton.Click += (c, d) => eventDefinitionDialog.Close();
            // Runs on any close, including the one triggered by the Cancel button's Close call.
            eventDefinitionDialog.Closed += (c, d) => controller.CancelEventDefinition();
            // Both client checkboxes pass their current states, which box changed, and callbacks
            // the controller can use to toggle Done and set the server checkboxes.
            // serviceImplementsLayout is read when the event fires, not when the handler is
            // attached, so the controller receives the layout built for page two.
            clientPublishEvents.CheckedChanged += (sender, args) => controller.ClientCheckBoxClicked(
                    clientPublishEvents.Checked!.Value,
                    clientSubscribeEvents.Checked!.Value,
                    ChangedCheckbox.ClientPublish,
                    ((CheckBox)sender!).Checked!.Value,
                    enabled => UpdateDoneButton(enabled),
                    (check, enabled) => UpdateServerPublishButton(check, enabled),
                    (check, enabled) => UpdateServerSubscribeButton(check, enabled),
                    serviceImplementsLayout
                );
            clientSubscribeEvents.CheckedChanged += (sender, args) => controller.ClientCheckBoxClicked(
                    clientPublishEvents.Checked!.Value,
                    clientSubscribeEvents.Checked!.Value,
                    ChangedCheckbox.ClientSubscribe,
                    ((CheckBox)sender!).Checked!.Value,
                    enabled => UpdateDoneButton(enabled),
                    (check, enabled) => UpdateServerPublishButton(check, enabled),
                    (check, enabled) => UpdateServerSubscribeButton(check, enabled),
                    serviceImplementsLayout
                );
        }

        /// <summary>
        /// A null argument leaves that property unchanged. Example: (true, null) ticks the box and
        /// keeps its enabled state, while (null, false) only disables it.
        /// </summary>
        private void UpdateServerPublishButton(bool? check, bool? enabled)
        {
            if (check != null)
            {
                serverPublishEvents.Checked = check;
            }
            if (enabled != null)
            {
                serverPublishEvents.Enabled = (bool)enabled;
            }
        }

        /// <summary>
        /// Same rule as UpdateServerPublishButton, applied to the server subscribe checkbox.
        /// </summary>
        private void UpdateServerSubscribeButton(bool? check, bool? enabled)
        {
            if (check != null)
            {
                serverSubscribeEvents.Checked = check;
            }
            if (enabled != null)
            {
                serverSubscribeEvents.Enabled = (bool)enabled;
            }
        }

        private void UpdateDoneButton(bool enabled)
        {
            doneButton.Enabled = enabled;
        }

        /// <summary>
        /// Null when no row is selected or the selected item is not an IMessageAttribute.
        /// </summary>
        private IMessageAttribute? SelectedAttributeDefinition => attributesGrid.SelectedItem as IMessageAttribute;

        /// <summary>
        /// Blocks until the dialog closes, with owner as its parent.
        /// </summary>
        public void ShowDialog()
        {
            eventDefinitionDialog.ShowModal(owner);
        }

        /// <summary>
        /// Creates a fresh themed grid bound to the message's attributes and new toolbar buttons on
        /// every call. Because the grid is new each time, AttributesSection's event handlers are
        /// attached once per grid and do not pile up. The buttons must exist before
        /// AttributesSection places them in its panel, so this order is required.
        /// </summary>
        private StackLayout Page1Layout()
        {
            attributesGrid = controller.ThemeService.CreateStyledGrid<IMessageAttribute>();
            attributesGrid.DataStore = controller.message.GetAttributes();
            attributeAdd = new ToolBarButton(delegate (object? _, EventArgs _)
            {
                controller.AddAttributeDefinition(eventDefinitionDialog!, attributesGrid);
            }
            )
            { Text = "Add", Image = controller.ThemeService.Add, Enabled = true };
            // Edit and Delete start disabled; the grid's SelectionChanged handler enables them
            // once a row is selected.
            attributeEdit = new ToolBarButton(delegate (object? _, EventArgs _)
            {
                controller.EditAttributeDefinition(SelectedAttributeDefinition, eventDefinitionDialog!, attributesGrid);
            }
            )
            { Text = "Edit", Image = controller.ThemeService.Edit, Enabled = false };
            attributeDelete = new ToolBarButton(delegate (object? _, EventArgs _)
            {
                controller.DeleteAttributeDefinition(SelectedAttributeDefinition, attributesGrid);
            }
            )
            { Text = "Delete", Image = controller.ThemeService.Clear, Enabled = false };
            // The move buttons hand the controller a list snapshot of the attributes and a
            // direction, plus a callback that rebinds the grid and keeps the moved item selected.
            // Example: with row 2 selected, Move up reselects row 1 after the move.
            attributeMoveUp = new ToolBarButton(delegate (object? _, EventArgs _)
            {
                var initialSelectedRow = attributesGrid.SelectedRow;
                controller.MoveAttribute(controller.message.GetAttributes().ToList(), SelectedAttributeDefinition, -1, () =>
                {
                    attributesGrid.DataStore = controller.message.GetAttributes();
                    attributesGrid.SelectRow(initialSelectedRow - 1);
                });
            }
            )
            { Text = "Move up", Image = controller.ThemeService.MoveUp, Enabled = true };
            attributeMoveDown = new ToolBarButton(delegate (object? _, EventArgs _)
            {
                // With nothing selected there is nothing to move, so the click is ignored.
                if (SelectedAttributeDefinition == null)
                    return;

                var initialSelectedRow = attributesGrid.SelectedRow;
                controller.MoveAttribute(controller.message.GetAttributes().ToList(), SelectedAttributeDefinition, 1, () =>
                {
                    attributesGrid.DataStore = controller.message.GetAttributes();
                    // Example: with row 2 selected, Move down reselects row 3.
                    attributesGrid.SelectRow(initialSelectedRow + 1);
                });
            }
            )
            { Text = "Move down", Image = controller.ThemeService.MoveDown, Enabled = true };

            // Only the attributes section expands vertically, so extra dialog height goes to the
            // grid.
            return new StackLayout
            {
                Items =
                {
                    new StackLayoutItem(step1Header(), expand:false),
                    new StackLayoutItem(GeneralSection(), expand: false),
                    new StackLayoutItem(AttributesSection(), expand: true),
                    new StackLayoutItem(BottomButtons(), expand: false),
                },
                Orientation = Orientation.Vertical,
                HorizontalContentAlignment = HorizontalAlignment.Stretch,
                Spacing = 8,
                Padding = new Eto.Drawing.Padding(8),
            };
        }
        /// <summary>
        /// Bold heading built from the controller's step-one text.
        /// </summary>
        private StackLayout step1Header()
        {
            StackLayout header = new StackLayout
            {
                Items =
                    {
                        new StackLayoutItem(
                            new Label { Text = controller.Step1Description, Font = new Eto.Drawing.Font(Eto.Drawing.SystemFont.Bold) },
                            expand: false
                        )
                    }
            };

            header.Padding = new Eto.Drawing.Padding(6, 6, 6, 6);
            return header;
        }
        /// <summary>
        /// Name and description rows, each with a 180-wide label so the inputs line up with page
        /// two's name row.
        /// </summary>
        private GroupBox GeneralSection()
        {
            StackLayout controlLayout = new StackLayout
            {
                Items =
                {
                    new StackLayoutItem(new Label { Text = "Business event", Width = 180 }, expand: false),
                    new StackLayoutItem(nameControl, expand: true)
                },
                Orientation = Orientation.Horizontal,
                Padding = new Eto.Drawing.Padding(6, 6, 6, 6)
            };
            StackLayout descriptionLayout = new StackLayout
            {
                Items =
                {
                    new StackLayoutItem(new Label { Text = "Description", Width = 180 }, expand: false),
                    new StackLayoutItem(descriptionControl, expand: true)
                },
                Orientation = Orientation.Horizontal,
                Padding = new Eto.Drawing.Padding(6, 6, 6, 6)
            };
            return new GroupBox
            {
                Content = new StackLayout
                {
                    Items = { controlLayout, descriptionLayout },
                    HorizontalContentAlignment = HorizontalAlignment.Stretch
                },
                Text = "General"
            };
        }

        /// <summary>
        /// Attaches double-click editing and selection-driven enabling to the current grid, adds
        /// the Name and Type columns, and stacks the toolbar above the grid.
        /// </summary>
        private GroupBox AttributesSection()
        {
            StackLayout attributeButtonPanel = new StackLayout
            {
                Items =
                {
                    attributeAdd,
                    attributeEdit,
                    attributeDelete,
                    attributeMoveUp,
                    attributeMoveDown
                },
                Style = "ToolBarStyle",
            };
            attributesGrid.MouseDoubleClick += delegate (object? _, MouseEventArgs _)
            {
                controller.EditAttributeDefinition(SelectedAttributeDefinition, eventDefinitionDialog!, attributesGrid);
            };
            attributesGrid.SelectionChanged += delegate (object? _, EventArgs _)
            {
                // Eto reports SelectedRow as -1 when nothing is selected, and in that case Edit
                // and Delete are disabled.
                if (attributesGrid.SelectedRow > -1)
                {
                    attributeDelete.Enabled = true;
                    attributeEdit.Enabled = true;
                }
                else
                {
                    attributeDelete.Enabled = false;
                    attributeEdit.Enabled = false;

                }
            };
            attributesGrid.Columns.Add(new GridColumn
            {
                DataCell = new TextBoxCell { Binding = Binding.Property<IMessageAttribute, string>(attribute => attribute.AttributeName) },
                HeaderText = "Name",
                Expand = true,
                Resizable = false
            });
            // The Type column shows AttributeParsing's text form of each attribute's type rather
            // than the raw value.
            attributesGrid.Columns.Add(new GridColumn
            {
                DataCell = new TextBoxCell { Binding = Binding.Property<IMessageAttribute, string>(attribute => AttributeParsing.AttributeTypeToString(attribute.AttributeType)) },
                HeaderText = "Type",
                Expand = true,
                Resizable = false
            });

            StackLayout attributeContent = new StackLayout
            {
                Items =
                    {
                        new StackLayoutItem(
                            new StackLayout
                            {
                                Items =
                                {
                                    new StackLayoutItem(attributeButtonPanel, expand:false),
                                    new StackLayoutItem(attributesGrid, expand:true)
                                },
                                HorizontalContentAlignment = HorizontalAlignment.Stretch
                            },
                            expand: true
                        )

                    },
                Orientation = Orientation.Vertical,
                HorizontalContentAlignment = HorizontalAlignment.Stretch,
                Spacing = 5,
                Padding = new Eto.Drawing.Padding(0, 5, 0, 0)
            };
            // The notice is appended after the toolbar-and-grid block, so it appears below the
            // grid when the controller runs the action.
            controller.EditDialogOnlyAction(() =>
            {
                //Only add this information in case we come from the edit screen of a business event.
                attributeContent.Items.Add(controller.ThemeService.CreateInformationSection("Changing name, type or deleting attributes might lead to breaking changes.", "https://docs.vendor.example/appstore/modules/business-events/"));
            });

            return new GroupBox
            {
                Content = new Panel
                {
                    Content = attributeContent,
                    Padding = new Eto.Drawing.Padding(6, 6, 6, 6)
                },
                Text = "Attributes"
            };

        }

        /// <summary>
        /// The empty expanding label takes the free width and pushes Next and Cancel to the right
        /// edge.
        /// </summary>
        private StackLayout BottomButtons() => new StackLayout
        {
            Items =
                {
                    new StackLayoutItem(new Label(), expand: true),
                    new StackLayoutItem(nextButton, expand: false),
                    new StackLayoutItem(cancelButton, expand: false)
                },
            Orientation = Orientation.Horizontal,
            HorizontalContentAlignment = HorizontalAlignment.Right,
            Spacing = 8
        };

        // Layout page 2
        private StackLayout Page2Layout()
        {
            // Returning the cached layout keeps page two's checkbox states and skips the
            // controller's initial checkbox pass on later visits.
            if (page2Layout != null)
                return page2Layout;

            // Items are built in order. GeneralSectionPage2 seeds the client checkboxes, and
            // ServiceImplementsSection seeds the server checkboxes and assigns
            // serviceImplementsLayout. Both must run before UpdateCheckBoxes below, which reads
            // those states and that layout.
            StackLayout page2 = page2Layout ??= new StackLayout
            {
                Items =
                {
                    new StackLayoutItem(step2Header(), expand:false),
                    new StackLayoutItem(GeneralSectionPage2(), expand:false),
                    new StackLayoutItem(OtherAppsSection(), expand:false),
                    new StackLayoutItem(ServiceImplementsSection(), expand:true),
                    new StackLayoutItem(BottomButtonsPage2(), expand:false),
                },
                Orientation = Orientation.Vertical,
                HorizontalContentAlignment = HorizontalAlignment.Stretch,
                Spacing = 8,
                Padding = new Eto.Drawing.Padding(8),
            };

            // Lets the controller apply its checkbox rules to the freshly seeded states, setting
            // Done and the server checkboxes through the same callbacks the client handlers use.
            controller.UpdateCheckBoxes(
                clientPublishEvents.Checked!.Value,
                clientSubscribeEvents.Checked!.Value,
                enabled => UpdateDoneButton(enabled),
                (check, enabled) => UpdateServerPublishButton(check, enabled),
                (check, enabled) => UpdateServerSubscribeButton(check, enabled),
                serviceImplementsLayout
            );
            return page2;
        }

        /// <summary>
        /// Bold heading built from the controller's step-two text.
        /// </summary>
        private StackLayout step2Header()
        {
            StackLayout header = new StackLayout
            {
                Items =
                    {
                        new StackLayoutItem(
                            new Label { Text = controller.Step2Description, Font = new Eto.Drawing.Font(Eto.Drawing.SystemFont.Bold) }, expand: false )
                    }
            };
            header.Padding = new Eto.Drawing.Padding(6, 6, 6, 6);
            return header;
        }

        /// <summary>
        /// Copies CanPublish and CanSubscribe from the message into the client checkboxes and
        /// styles the read-only name mirror with theme colours.
        /// </summary>
        private GroupBox GeneralSectionPage2()
        {
            clientPublishEvents.Checked = controller.message.CanPublish;
            clientSubscribeEvents.Checked = controller.message.CanSubscribe;
            nameControlPage2.BackgroundColor = controller.ThemeService.InputBoxBackgroundColorReadOnly;
            nameControlPage2.TextColor = controller.ThemeService.DefaultTextColor;

            StackLayout controlLayout = new StackLayout
            {
                Items =
                {
                    new StackLayoutItem(new Label { Text = "Business event", Width = 180 }, expand: false),
                    new StackLayoutItem(nameControlPage2, expand: true)
                },
                Orientation = Orientation.Horizontal,
                Padding = new Eto.Drawing.Padding(6, 6, 6, 6)
            };

            return new GroupBox
            {
                Content = new StackLayout
                {
                    Items = { controlLayout },
                    HorizontalContentAlignment = HorizontalAlignment.Stretch
                },
                Text = "General"
            };
        }

        /// <summary>
        /// Refreshes the name mirror from the message when page two is built; after that, the name
        /// TextChanged handler keeps it in sync.
        /// </summary>
        private GroupBox OtherAppsSection()
        {
            // Places each client checkbox in its own padded row, followed by an information note.
            nameControlPage2.Text = controller.message.MessageName;
            StackLayout publish = new StackLayout
            {
                Items =
                {
                    clientPublishEvents
                },
                Orientation = Orientation.Horizontal,
                Padding = new Eto.Drawing.Padding(6, 6, 6, 6)
            };
            StackLayout subscribe = new StackLayout
            {
                Items =
                {
                    clientSubscribeEvents
                },
                Orientation = Orientation.Horizontal,
                Padding = new Eto.Drawing.Padding(6, 6, 6, 6)
            };
            GroupBox llayout = new GroupBox
            {
                ID = "otherApps",
                Content = new StackLayout
                {
                    Items = { publish, subscribe, controller.ThemeService.CreateInformationSection("Select at least one option. The selection will be included in the AsyncAPI document.", null) },
                    HorizontalContentAlignment = HorizontalAlignment.Stretch
                },
                Text = "Other apps can",
                Padding = new Eto.Drawing.Padding(5, 5, 5, 5)
            };

            return llayout;
        }

        /// <summary>
        /// A server checkbox starts ticked when any service operation has this message's name with
        /// operation "publish" (or "subscribe"). Example: operations (Order, publish) and (Invoice,
        /// subscribe) for message Order tick only publish.
        /// </summary>
        private GroupBox ServiceImplementsSection()
        {
            serverPublishEvents.Checked = controller.allServiceOperations.Any(i => i.MessageName == controller.message.MessageName && i.Operation is "publish");
            serverSubscribeEvents.Checked = controller.allServiceOperations.Any(i => i.MessageName == controller.message.MessageName && i.Operation is "subscribe");

            StackLayout publishPanel = new StackLayout
            {
                Items =
                {
                    new StackLayoutItem(serverPublishEvents, expand:false)
                },
            };
            // The explanatory text sits beside the checkbox and expands, so the checkbox keeps its
            // fixed width.
            publishPanel.Items.Add(new StackLayoutItem(new StackLayout
            {
                Items = {
                                    new Label { Text = "If selected, a PublishedBusinessEvent entity will be created.\nAt least one microflow should publish this business event."},
                                    new LinkButton { Text = "Learn more.", TextColor = controller.ThemeService.LinkColor, Command = new OpenLink("https://docs.vendor.example/appstore/modules/business-events/") }

                    },
                Orientation = Orientation.Vertical
            }, expand: true));
            publishPanel.Orientation = Orientation.Horizontal;
            publishPanel.Padding = new Eto.Drawing.Padding(6, 6, 6, 6);

            StackLayout subscribePanel = new StackLayout
            {
                Items =
                {
                    new StackLayoutItem(serverSubscribeEvents, expand:false)
                },
            };
            subscribePanel.Items.Add(new StackLayoutItem(new StackLayout
            {
                Items ={
                                    new Label { Text = "If selected, a ConsumedBusinessEvent entity will be created.\nA handler microflow will be created. This microflow will be triggered when the event is received." },
                                    new LinkButton { Text = "Learn more.", TextColor = controller.ThemeService.LinkColor, Command = new OpenLink("https://docs.vendor.example/appstore/modules/business-events/") }

                    },
                Orientation = Orientation.Vertical
            }, expand: true));
            subscribePanel.Orientation = Orientation.Horizontal;
            subscribePanel.Padding = new Eto.Drawing.Padding(6, 6, 6, 6);

            // Kept in a field so both UpdateCheckBoxes and the client checkbox handlers can pass
            // it to the controller.
            serviceImplementsLayout = new StackLayout
            {
                Items = {
                    publishPanel, subscribePanel
                },
                HorizontalContentAlignment = HorizontalAlignment.Stretch
            };

            // The "thisApp" ID names this group in the control tree.
            GroupBox layout = new GroupBox
            {
                ID = "thisApp",
                Content = serviceImplementsLayout,
                Text = "This Business Events service implements",
                Padding = new Eto.Drawing.Padding(5, 5, 5, 5),
            };
            return layout;
        }

        /// <summary>
        /// Page two's button row, which reuses the shared Cancel button; only one page is the
        /// dialog content at a time, so it appears once.
        /// </summary>
        private StackLayout BottomButtonsPage2() => new StackLayout
        {
            Items =
                {
                    new StackLayoutItem(new Label(), expand: true),
                    new StackLayoutItem(previousButton, expand: false),
                    new StackLayoutItem(doneButton, expand: false),
                    new StackLayoutItem(cancelButton, expand: false)
                },
            Orientation = Orientation.Horizontal,
            HorizontalContentAlignment = HorizontalAlignment.Right,
            Spacing = 8
        };
    }
}
