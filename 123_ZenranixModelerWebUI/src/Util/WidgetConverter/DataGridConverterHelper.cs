/*
 * Converts a legacy DataGrid into the properties of a Data grid 2 custom widget and gathers a
 * warning for each source feature the target cannot express. The constructor wraps the target
 * widget in a DataGrid2GenerationHelper, which builds every button, column and filter below.
 * ValidateTarget checks that the target has its required properties. The Get methods each return
 * ConversionMapItems whose lambdas hand back widgets and warnings computed when the method ran.
 * Export to Excel buttons create nanoflows that call a JavaScript action, but those nanoflows
 * reach the project only when PostConvert runs, so GetButtonConversionMapItems must be called
 * before PostConvert.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.CodeActions.CallActions;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.JavaScriptActions;
using Zenranix.Modeler.JavaScriptActions.CallActions;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.WebUI.Forms;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.WebUI.Forms.ConditionSettings;
using Zenranix.Modeler.WebUI.Forms.ControlBars;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.Icons;
using Zenranix.Modeler.WebUI.Forms.MicroflowSettingss;
using Zenranix.Modeler.WebUI.Forms.NanoflowSettings;
using Zenranix.Modeler.WebUI.Forms.PageSettingss;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.ActionButtons;
using Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.ColumnGrids;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars.ActionButtons;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars.DeselectAllButtons;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars.NewButtons;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars.SelectAllButtons;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.SearchBars;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.SearchBars.DropDownSearchFields;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.SearchBars.RangeSearchFields;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.SearchBars.SingleSearchFields;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.DataGrids;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.DataGrids.ControlBars.ExportToCSV;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.DataGrids.ControlBars.ExportToExcel;
using Zenranix.Modeler.WebUI.Forms.Widgets.Texts;
using Zenranix.Modeler.WebUI.Pages;
using Zenranix.Modeler.WebUI.Util.WidgetGeneration;
using Zenranix.Modeler.WebUI.WidgetPackages;
using Zenranix.Common;

namespace Zenranix.Modeler.WebUI.Util.WidgetConverter;

/// <summary>
/// Each instance serves one source and target pair, and the list of created nanoflows is kept
/// between the button conversion and PostConvert.
/// </summary>
public class DataGridConverterHelper
{
    /// <summary>
    /// CreateExportToExcelNanoFlow fills this list, and AddNanoFlows and Revert read it; until then
    /// the nanoflows sit in no folder.
    /// </summary>
    private readonly IList<Nanoflow> createdNanoflows = new List<Nanoflow>();
    /// <summary>
    /// Its grid field is the target custom widget, which is also used as the undo anchor and the
    /// source of names for the generated nanoflows.
    /// </summary>
    private readonly DataGrid2GenerationHelper dgGenerationHelper;
    private readonly DataGrid sourceGrid;
    private readonly IWidgetPackageManager widgetPackageManager;
    /// <summary>
    /// Together with MODULE_NAME this names the JavaScript action and prefixes each parameter
    /// identifier, for example "DataWidgets.Export_To_Excel.fileName".
    /// </summary>
    private const string ACTION_NAME = "Export_To_Excel";
    private const string MODULE_NAME = "DataWidgets";
    /// <summary>
    /// Widget type id looked up in the package manager; if no package provides it, no selection
    /// helper is added.
    /// </summary>
    private const string SELECTION_HELPER = "com.zenranix.widget.web.selectionhelper.SelectionHelper";
    /// <summary>
    /// Resolved through the service locator each time it is read; only Revert uses it.
    /// </summary>
    private static IStorageUI StorageUI => ServiceLocator.ObsoleteResolve<IStorageUI>();

    public DataGridConverterHelper(
        DataGrid sourceGrid,
        CustomWidget targetGrid,
        IWidgetPackageManager widgetPackageManager)
    {
        this.sourceGrid = sourceGrid;
        this.widgetPackageManager = widgetPackageManager;
        dgGenerationHelper = new DataGrid2GenerationHelper(targetGrid, widgetPackageManager);
    }

    public Result ValidateTarget()
    {
        // Non-empty missing keys give one failure that lists them joined with commas; nothing is
        // changed on the target.
        var missingKeys = dgGenerationHelper.GetMissingKeys();

        return missingKeys.Count != 0
            ? Result.Failure("Data grid 2 properties are missing: {0}", missingKeys.Separated(","))
            : Result.Success();
    }

    /// <summary>
    /// Walks the control bar buttons in order, sorts each into an inline row button or a top bar
    /// button, copies its action and records warnings. Returns three items: top bar widgets with
    /// the warnings, the inline column (null if none was made) and the default button action as
    /// onClick.
    /// </summary>
    public IList<ConversionMapItem<DataGrid>> GetButtonConversionMapItems()
    {
        // The list starts with one success entry, so it holds at least one entry even when no
        // button gives a warning.
        var warnings = new List<Result> { Result.Success() };
        // These four locals are captured by the lambda and the local functions below and build up
        // across all buttons.
        ClientAction onClickAction = null;
        ColumnObject inlineButtonsColumn = null;
        CustomWidget selectionHelper = null;
        var topBarItems = new List<Widget>();

        sourceGrid.ControlBar.Items
            .OfType<GridControlBarButton>()
            .ForEach(controlBarButton =>
            {
                // isInline sends the button into the per-row column; setSourceVariable binds a
                // delete action to the grid's own selection.
                var isInline = false;
                var setSourceVariable = false;

                switch (controlBarButton)
                {
                    case GridActionButton actionButton:
                    {
                        switch (actionButton.Action)
                        {
                            // An open page action that passes this grid's selection as a parameter
                            // becomes a button in each row.
                            case OpenPageClientAction openPageAction when HasSelectionParameter(openPageAction.PageSettings):
                                isInline = true;
                                break;
                            case DeleteClientAction:
                                // With multi selection the delete stays in the top bar and acts on
                                // the selection; in every other mode it becomes an inline row
                                // button.
                                switch (sourceGrid.SelectionMode)
                                {
                                    case GridSelectionMode.Multi:
                                    case GridSelectionMode.SimpleMulti:
                                        setSourceVariable = true;
                                        break;
                                    default:
                                        isInline = true;
                                        break;
                                }

                                break;
                            case CallNanoflowClientAction nanoflow:
                                // A parameter fed from all pages only adds a warning; the button
                                // is still converted below.
                                if (nanoflow.ParameterMappings.Any(m => m.Variable.Source == PageVariableSource.AllPages))
                                {
                                    warnings.Add(Result.Failure("Grid button '{0}': All rows variable is not supported",
                                        controlBarButton.Name));
                                }
                                break;
                            case CallMicroflowClientAction microflow:
                                if (microflow.MicroflowSettings.ParameterMappings
                                        .Any(m => m.Variable.Source == PageVariableSource.AllPages))
                                {
                                    warnings.Add(Result.Failure(
                                        "Grid button '{0}': All rows variable is not supported",
                                        controlBarButton.Name));
                                }

                                break;
                        }

                        break;
                    }
                    case GridSelectAllButton selectAllButton:
                        switch (selectAllButton.SelectionType)
                        {
                            // Page selection needs the selection helper widget; a select all
                            // button only adds a warning.
                            case SelectionType.SelectPage:
                                AddSelectionHelper();
                                break;
                            case SelectionType.SelectAll:
                                warnings.Add(Result.Failure("Grid button '{0}': Select all button is not supported",
                                    controlBarButton.Name));
                                break;
                        }

                        break;
                    // Deselect buttons also depend on the selection helper.
                    case GridDeselectAllButton:
                        AddSelectionHelper();
                        break;
                    case DataGridExportToCSVButton:
                        warnings.Add(Result.Failure("Grid button '{0}': Export to CSV button is not supported",
                            controlBarButton.Name));
                        break;
                    // The property pattern matches only inline edit locations; new buttons that
                    // edit elsewhere pass without a warning.
                    case GridNewButton { EditLocation: NewButtonEditLocation.InlineAtBottom or NewButtonEditLocation.InlineAtTop }:
                        warnings.Add(Result.Failure("Grid button '{0}': Inline editing is not supported",
                            controlBarButton.Name));
                        break;
                }

                // A button that yields no action is dropped without being added, though any
                // warning recorded above stays.
                var action = ConvertGridButtonAction(controlBarButton, setSourceVariable);
                if (action == null)
                {
                    return;
                }

                AddButton(controlBarButton, action, isInline);

                // The default button's action also becomes the grid's onClick; if several buttons
                // are default, the last one wins.
                if (controlBarButton.IsDefaultButton)
                {
                    onClickAction = action;
                }
            });

        // The helper is added once, after the loop, so it follows every converted top bar button.
        if (selectionHelper != null)
        {
            topBarItems.Add(selectionHelper);
        }

        // Each lambda ignores its argument and returns the captured values as they stand once this
        // loop has finished.
        return new List<ConversionMapItem<DataGrid>>
        {
            new(
                "filtersPlaceholder",
                _ => topBarItems,
                _ => warnings
            ),
            new(
                "columns",
                _ => inlineButtonsColumn?.Column
            ),
            new(
                "onClick",
                _ => onClickAction
            )
        };

        // Utility functions ----------
        Widget ConvertGridButton(GridControlBarButton controlBarButton, ClientAction action,
            ColumnObject inlineColumnObject = null)
        {
            // Passing the inline column makes the generator create the button inside that column's
            // content.
            var button = dgGenerationHelper.CreateActionButton(controlBarButton.Caption.Template, inlineColumnObject);

            if (action != null)
            {
                // The action is copied into the new button, and its Container is set to the button
                // explicitly.
                var actionCopy = Replicator.MakeCopy(action, button);
                actionCopy.Container = button;
                button.Action = actionCopy;
            }

            // Appearance, icon, style, tooltip text and visibility conditions are carried over;
            // icon and visibility are copied only when present.
            button.Appearance.TryCopyFrom(controlBarButton.Appearance, null);

            if (controlBarButton.Icon != null)
            {
                button.Icon = Replicator.MakeCopy(controlBarButton.Icon, button);
            }

            button.ButtonStyle = controlBarButton.ButtonStyle;

            var tooltip = controlBarButton.TooltipText.CurrentText;
            button.TooltipText.CurrentText = tooltip;

            if (controlBarButton.ConditionalVisibilitySettings != null)
            {
                button.ConditionalVisibilitySettings =
                    Replicator.MakeCopy(controlBarButton.ConditionalVisibilitySettings, button);
            }

            return button;
        }

        // Maps a control bar button to the client action the new button should run, or null when
        // no case applies.
        ClientAction ConvertGridButtonAction(GridControlBarButton controlBarButton, bool setSourceVariable = false)
        {
            switch (controlBarButton)
            {
                case GridNewButton newButton:
                    return newButton.ConvertToClientAction();
                // This guarded case must stay before the general GridActionButton case, or it
                // would never match. It sets the source variable on the source button's own
                // action, before ConvertGridButton copies it.
                case GridActionButton { Action: DeleteClientAction action } when setSourceVariable:
                    // The variable points at the source grid by its name, so the delete acts on
                    // that grid's selection.
                    action.SourceVariable = PageVariable.FromWidget(
                        action,
                        new LocalIdentifier<Widget>(sourceGrid, sourceGrid.Name)
                    );
                    return action;
                case GridActionButton actionButton:
                    return actionButton.Action;
                // The returned call action gets its NanoflowId from CreateExportToExcelNanoFlow,
                // which runs inside UndoManager.JustDo on the target grid.
                case DataGridExportToExcelButton button:
                {
                    var createNanoflowAction = new CallNanoflowClientAction();
                    UndoManager.JustDo(dgGenerationHelper.grid, () => CreateExportToExcelNanoFlow(button, createNanoflowAction));
                    return createNanoflowAction;
                }
                default:
                    return null;
            }
        }

        // Inline buttons go into one shared custom column; all others are appended to the top bar
        // list.
        void AddButton(GridControlBarButton controlBarButton, ClientAction action, bool isInline)
        {
            if (isInline)
            {
                // A grid with no columns drops inline buttons with no warning.
                if (sourceGrid.Columns.FirstOrDefault() == null)
                {
                    return;
                }

                // The column is created on the first inline button from the first column's
                // attribute path; later buttons reuse it.
                inlineButtonsColumn ??= dgGenerationHelper.CreateCustomColumnObject(sourceGrid.Columns.First().AttributePath);
                inlineButtonsColumn.content.Widgets.Add(ConvertGridButton(controlBarButton, action, inlineButtonsColumn));

                if (sourceGrid.WidthUnit == Forms.Common.UnitEnum.Weight)
                {
                    inlineButtonsColumn.columnWidth.PrimitiveValue = "manual";
                    // The size is reset after each add at 10 per button, so three inline buttons
                    // give "30".
                    inlineButtonsColumn.columnSize.PrimitiveValue = (inlineButtonsColumn.content.Widgets.Count * 10).ToString();
                }

                return;
            }

            topBarItems.Add(ConvertGridButton(controlBarButton, action));
        }

        void AddSelectionHelper()
        {
            var selectionHelperWidgetType = widgetPackageManager.FindWidgetType(SELECTION_HELPER);
            if (selectionHelperWidgetType == null)
            {
                return;
            }

            // The ??= makes several select or deselect buttons share one helper, created in the
            // source grid's container.
            selectionHelper ??= WidgetInstantiator.InstantiateWidget(sourceGrid.Container, selectionHelperWidgetType);
        }
        // True when any page parameter maps the selection of this very grid.
        bool HasSelectionParameter(PageSettings pageSettings) => pageSettings.ParameterMappings
            .Any(m =>
                m.Variable.Source == PageVariableSource.Selection &&
                LocalIdentifierUtil.Resolve(m.Variable.WidgetId) == sourceGrid
            );
    }
    /// <summary>
    /// Returns an item holding only warnings: it checks each search field of the source data source
    /// and adds nothing to the target. Without a search the warning list is empty.
    /// </summary>
    public ConversionMapItem<DataGrid> GetDataFilterConversionMapItem()
    {
        // Get search
        var warnings = new List<Result>();
        if (sourceGrid.DataSource is IHaveGridSearch
            gridWithSearch)
        {
            gridWithSearch.Search.Items.ForEach(searchItem =>
            {
                // Range fields get a warning and are not checked further.
                if (searchItem is RangeSearchField rangeSearchField)
                {
                    warnings.Add(Result.Failure("Search field '{0}': Range search field is not supported",
                        rangeSearchField.Caption));
                    return;
                }

                // Search items other than single fields, that are not range fields, are skipped
                // without a warning.
                if (searchItem is not SingleSearchField singleSearchField)
                {
                    return;
                }

                // A field whose path matches no column only warns; the checks that follow still
                // run for it.
                if (sourceGrid.Columns.Any(c => c.AttributePath != null && c.AttributePath.Equals(singleSearchField.AttributePath)) == false)
                {
                    warnings.Add(Result.Failure("Search field '{0}': The field does not have visible column",
                        singleSearchField.Caption));
                }

                if (singleSearchField.Type == SearchFieldType.ReadOnly)
                {
                    warnings.Add(
                        Result.Failure("Search field '{0}': Read only type is not supported",
                            singleSearchField.Caption));
                }

                if (singleSearchField.Type == SearchFieldType.Hidden &&
                    string.IsNullOrEmpty(singleSearchField.DefaultValue) == false)
                {
                    warnings.Add(
                        Result.Failure("Search field '{0}': Hidden type with default value is not supported",
                            singleSearchField.Caption));
                }

                // Only the failure matters here; ConvertColumn runs the same conversion again to
                // use the value.
                Result<string> convertOperator = ConvertOperator(singleSearchField, sourceGrid);

                if (convertOperator.Successful == false)
                {
                    warnings.Add(Result.Failure(convertOperator.ErrorMessage));
                }
            });

            // Grouping by path flags each path that has two or more single search fields with one
            // warning per path.
            warnings.AddRange(gridWithSearch.Search.Items
                .OfType<SingleSearchField>()
                .GroupBy(x => x.AttributePath)
                .Where(g => g.Count() > 1)
                .Select(attr => Result.Failure(
                    "Attribute '{0}': A single attribute can not have more than one search field",
                    attr.Key)));
        }

        return new ConversionMapItem<DataGrid>(_ => warnings);
    }

    /// <summary>
    /// Resolves the field's attribute against the widget and picks a Data grid 2 filter name by
    /// attribute type. For example, a string attribute with Contains gives "contains", and a
    /// numeric one with StartsWith gives a failure. A null path leaves the attribute null, which
    /// falls to the default arm.
    /// </summary>
    private static Result<string> ConvertOperator(SingleSearchField field, IEntityContainer sourceWidget)
    {
        IAttr attribute = field.AttributePath?.Resolve(sourceWidget);

        return attribute?.Type switch
        {
            // Enumerations
            EnumerationAttributeType or BooleanAttributeType => field.Operator == SearchFieldOperator.Equal
                ? Result.Success("equal")
                : GetOperatorFailure(field, attribute),

            // Numeric types
            NumericAttributeTypeBase =>
                field.Operator is SearchFieldOperator.Contains or SearchFieldOperator.StartsWith
                    ? GetOperatorFailure(field, attribute)
                    : GetOperator(field.Operator),

            // Datetime
            DateTimeAttributeType =>
                field.Operator is SearchFieldOperator.Contains or SearchFieldOperator.StartsWith
                    ? GetOperatorFailure(field, attribute)
                    : GetOperator(field.Operator),

            // String
            StringAttributeType or HashedStringAttributeType =>
                field.Operator is SearchFieldOperator.StartsWith
                    ? GetOperatorFailure(field, attribute)
                    : GetOperator(field.Operator),

            _ => GetOperatorFailure(field, attribute)
        };

        // The null-conditional reads keep the message formatted even when the attribute could not
        // be resolved.
        static Result<string> GetOperatorFailure(SingleSearchField singleSearchField, IAttr attr) => Result.Failure<string>(
            "'{0}' with type '{1}' has operator '{2}' which is not supported",
            attr?.Name, attr?.Type, singleSearchField?.Operator
        );

        // Maps each operator to the filter name that Data grid 2 uses, such as GreaterOrEqual to
        // "greaterEqual".
        static Result<string> GetOperator(SearchFieldOperator operation) => operation switch
        {
            SearchFieldOperator.Equal => Result.Success("equal"),
            SearchFieldOperator.Greater => Result.Success("greater"),
            SearchFieldOperator.Smaller => Result.Success("smaller"),
            SearchFieldOperator.NotEqual => Result.Success("notEqual"),
            SearchFieldOperator.GreaterOrEqual => Result.Success("greaterEqual"),
            SearchFieldOperator.SmallerOrEqual => Result.Success("smallerEqual"),
            SearchFieldOperator.Contains => Result.Success("contains"),
            SearchFieldOperator.StartsWith => Result.Success("startsWith")
        };
    }

    /// <summary>
    /// Converts each column, unless it uses a feature that Data grid 2 lacks; such a column is
    /// skipped, with every reason for it joined into one warning.
    /// </summary>
    public ConversionMapItem<DataGrid> GetColumnConversionMapItem()
    {
        // As with the buttons, the list starts with one success entry.
        var warnings = new List<Result> { Result.Success() };
        var columns = new List<WidgetObject>();

        sourceGrid.Columns.ForEach(column =>
        {
            // A path with steps whose association type check against many-to-many fails is
            // reported as a reference set, and the column is skipped.
            if (column.AttributePath is { HasSteps: true } && column.AttributePath.EntityPath.CheckAssociationTypes(column.Container, PathAssociationType.ManyToMany, sourceGrid.DataSource.Entity).Failed)
            {
                warnings.Add(Result.Failure("Column '{0}': Reference sets are not supported", column.Caption));
                return;
            }

            var columnWarnings = new List<Result>();

            if (!string.IsNullOrEmpty(column.AggregateCaption))
            {
                columnWarnings.Add(Result.Failure("Aggregate caption is not supported"));
            }

            if (column.AggregateFunction != AggregateFunction.None)
            {
                columnWarnings.Add(Result.Failure("Aggregate function is not supported"));
            }

            if (column.Editable)
            {
                columnWarnings.Add(Result.Failure("Editable columns are not supported"));
            }

            if (column.ShowTooltip)
            {
                columnWarnings.Add(Result.Failure("Tooltip pages are not supported"));
            }

            // For example, an editable column with a tooltip gives "Column 'X': Editable columns
            // are not supported Tooltip pages are not supported".
            if (columnWarnings.Count > 0)
            {
                warnings.Add(Result.Failure(
                    "Column '{0}': {1}",
                    column.Caption, EnumerableUtil.Separated(columnWarnings.Select(r => r.ErrorMessage), " ")
                ));
                return;
            }

            columns.Add(ConvertColumn(column));
        });

        return new ConversionMapItem<DataGrid>(
            "columns",
            _ => columns,
            _ => warnings
        );

        // Utility functions ---
        WidgetObject ConvertColumn(GridColumn column)
        {
            var dgColumn = dgGenerationHelper.CreateColumn(column.AttributePath, column.FormattingInfo);

            dgColumn.header.TextTemplate = new ClientTemplate(dgGenerationHelper.grid).WithTemplate(column.CaptionText);

            // With weight units the source width becomes a manual size, so a weight of 3 gives a
            // columnSize of "3".
            if (sourceGrid.WidthUnit == Forms.Common.UnitEnum.Weight)
            {
                dgColumn.columnWidth.PrimitiveValue = "manual";
                dgColumn.columnSize.PrimitiveValue = column.Width.ToString();
            }

            if (sourceGrid.DataSource is not IHaveGridSearch gridWithSearch)
            {
                return dgColumn.Column;
            }

            // The first non-hidden single search field on the same path becomes this column's
            // filter; hidden fields never do.
            var searchFieldForColumn = gridWithSearch.Search.Items.OfType<SingleSearchField>().FirstOrDefault(
                c => c.Type != SearchFieldType.Hidden && c.AttributePath.Equals(column.AttributePath)
            );

            if (searchFieldForColumn == null)
            {
                return dgColumn.Column;
            }

            var attribute = column.AttributePath?.Resolve(sourceGrid);
            // The dropdown filter widget is chosen only for a dropdown search field on a path with
            // steps; otherwise null lets the generator choose.
            var filterWidgetId = column.AttributePath is { HasSteps: true } &&
                                 searchFieldForColumn is DropDownSearchField
                ? "com.zenranix.widget.web.datagriddropdownfilter.DatagridDropdownFilter"
                : null;

            Result<string> convertOperator = ConvertOperator(searchFieldForColumn, sourceGrid);

            // The filter is picked from the attribute type, which is null when the path does not
            // resolve.
            var dgFilterWidget =
                dgGenerationHelper.GenerateColumnFilter(attribute?.Type, dgColumn.filter, filterWidgetId);
            // An operator that cannot be converted leaves the filter's default unset rather than
            // stopping the conversion.
            var defaultFilter = convertOperator.Successful ? convertOperator.Value : null;
            var defaultValueExpression = searchFieldForColumn.DefaultValue;

            // When the generator produces no filter widget, the column is returned without a
            // filter.
            if (dgFilterWidget == null)
            {
                return dgColumn.Column;
            }

            // Each property is set only when the generated filter widget defines it.
            if (string.IsNullOrEmpty(defaultFilter) == false &&
                dgFilterWidget.Object.ResolveProperty("defaultFilter") != null)
            {
                dgFilterWidget.Object.ResolveProperty("defaultFilter").Value.PrimitiveValue = defaultFilter;
            }

            if (string.IsNullOrEmpty(defaultValueExpression) == false &&
                dgFilterWidget.Object.ResolveProperty("defaultValue") != null)
            {
                // The default is wrapped in single quotes as a string literal, so abc becomes
                // 'abc'.
                dgFilterWidget.Object.ResolveProperty("defaultValue").Value.Expression =
                    MicroflowExpression.FromString("'" + defaultValueExpression + "'");
            }

            if (searchFieldForColumn is DropDownSearchField dropDown &&
                dgFilterWidget.Object.ResolveProperty("multiSelect") != null)
            {
                // bool.ToString gives "True" or "False".
                dgFilterWidget.Object.ResolveProperty("multiSelect").Value.PrimitiveValue =
                    dropDown.AllowMultipleSelect.ToString();
            }

            // The filter is added to the column's filter slot only once it is fully configured.
            dgColumn.filter.Widgets.Add(dgFilterWidget);

            return dgColumn.Column;
        }
    }

    /// <summary>
    /// Builds one parameter mapping for the export action, with identifier
    /// "DataWidgets.Export_To_Excel.&lt;name&gt;" and the value parsed as an expression.
    /// </summary>
    private static JavaScriptActionParameterMapping GetExportToExcelActionParameter(JavaScriptActionCallAction jsActionCallAction, string flowParameterName, string parameterValue)
    {
        var microflowExpression = MicroflowExpression.FromString(parameterValue);
        // The mapping argument is passed as default; only the expression carries the value.
        var basicCodeActionParameterValue = new BasicCodeActionParameterValue(default(CodeActions.CallActions.CodeActionParameterMapping), microflowExpression);

        return new JavaScriptActionParameterMapping(jsActionCallAction, JavaScriptActionParameterIdentifier.FromString($"{MODULE_NAME}.{ACTION_NAME}.{flowParameterName}"), basicCodeActionParameterValue);
    }

    private void CreateExportToExcelNanoFlow(DataGridExportToExcelButton exportToExcelButton, CallNanoflowClientAction action)
    {
        // The three names are quoted as string literals, and each uses the target grid's name.
        List<(string, string)> parameters = new()
        {
                ("datagridName", "'" + dgGenerationHelper.grid.Name + "'"),
                ("fileName", "'" + dgGenerationHelper.grid.Name + "'"),
                ("sheetName", "'" + dgGenerationHelper.grid.Name + "'"),
                ("includeColumnHeaders", "true")
        };
        // The chunk size is ten times the page size, so 20 rows gives 200; a row count of zero or
        // less gives 100.
        parameters.Add(("chunkSize", (sourceGrid.NumberOfRows > 0 ? sourceGrid.NumberOfRows *  10 : 100).ToString()));

        // A grid "grid1" with button "btn" gives "grid1_btn_ExportToExcel", which the module then
        // makes unique.
        var nanoflowName = dgGenerationHelper.grid.Name + "_" + exportToExcelButton.Name + "_ExportToExcel";
        var nanoflow = new Nanoflow(dgGenerationHelper.grid.GetFolderBase())
        {
            Name = dgGenerationHelper.grid.GetModule().GetUniqueDocumentName(new NanoflowDocumentType(), nanoflowName),
        };

        // Init runs before the activity is built on the object collection and before the first
        // flow is read below.
        nanoflow.Init();

        // Create new activity with the JavaScript action call
        var activity = new ActionActivity(nanoflow.ObjectCollection, new Location(400, 200));
        // The output variable reuses the action name.
        var jsActionCallAction = new JavaScriptActionCallAction(activity)
        {
            JavaScriptActionId = new JavaScriptActionIdentifier(ModuleIdentifier.FromString(MODULE_NAME), ACTION_NAME),
            OutputVariableName = ACTION_NAME
        };
        // Each name and value pair becomes one mapping on the call action.
        parameters.ForEach(item => jsActionCallAction.AddParameterMapping(GetExportToExcelActionParameter(jsActionCallAction, item.Item1, item.Item2)));

        activity.Action = jsActionCallAction;
        nanoflow.ObjectCollection.AddMicroflowObject(activity);

        // The nanoflow gets the page's allowed roles when the grid sits on a page that has any;
        // otherwise it gets every role of the source grid's module.
        nanoflow.SetAllowedRoles((sourceGrid.GetDocument() is Page page && page.AllowedRoleIds.Any()
                ? page.AllowedRoleIds
                : sourceGrid.GetModule().ModuleSecurity.ModuleRoles.Select(r => r.Identifier)
            )
        );

        ((SequenceFlow)nanoflow.Flows.First()).InsertExistingMicroflowObject(activity);

        // This links the button's call action to the new nanoflow, which is not yet in any folder.
        action.NanoflowId = nanoflow.Identifier;
        createdNanoflows.Add(nanoflow);
    }

    /// <summary>
    /// Adds the created nanoflows to their folders at once, then registers an undo action pairing
    /// AddNanoFlows as redo with Revert as undo. It needs GetButtonConversionMapItems to have run
    /// first.
    /// </summary>
    public void PostConvert()
    {
        UndoManager.JustDo(dgGenerationHelper.grid, AddNanoFlows);
        UndoManager.Do(dgGenerationHelper.grid,
        "generate nanoflows for export to excel",
        () =>
        {
            dgGenerationHelper.grid.GetUndoManager().AddAction(AddNanoFlows, Revert);
        });
    }

    /// <summary>
    /// Each nanoflow is added to the folder it was created for.
    /// </summary>
    private void AddNanoFlows() => EnumerableUtil.ForEach(createdNanoflows, nanoflow =>
        nanoflow.GetFolderBase().AddDocument(nanoflow));

    /// <summary>
    /// Removes each created nanoflow that its folder still holds, deletes its storage unit and then
    /// refreshes the project structure once.
    /// </summary>
    private void Revert()
    {
        EnumerableUtil.ForEach(createdNanoflows, nanoflow =>
        {
            var folder = nanoflow.GetFolderBase();

            // Nanoflows whose folder is not a storage object or no longer holds them are skipped.
            if (folder is not IStorageObject storageObject || storageObject.Contains(nanoflow) == false)
            {
                return;
            }

            // The project is read before RemoveDocument and passed to DeleteUnit.
            var project = nanoflow.GetProject();
            folder.RemoveDocument(nanoflow);
            StorageUI.DeleteUnit(project, nanoflow);
        });

        // Raised once after the loop, with a null argument.
        sourceGrid.GetProject().RaiseStructureChanged(null);
    }
}
