/*
 * Exposes a set of toolbox tile page icons as static Image properties, with several variants per
 * icon (_Raw, plain, _Unscaled, _Half, _OneAndAHalf, _Double and _DarkModeAware). Each property
 * read goes to the Value of its own same-named lazy_ field. For most icons a WithSize method uses
 * a switch expression to turn an IconSize value into one of five size variants, so a caller that
 * holds a size at run time can get an image without naming the property. All members are static
 * and need no call order: any property or selector may be used first, and each reaches only the
 * lazy_ field it names.
 */
namespace Zenranix.Modeler.Theming;

using System;
using System.Drawing;
using System.Runtime.Versioning;

[SupportedOSPlatform("windows")]
public partial class Icons
{
    /// <summary>
    /// Each of the four suffixed sizes below has its own lazy_ field, so reading the _Unscaled
    /// variant never evaluates the Value behind _Half, _OneAndAHalf or _Double.
    /// </summary>
    public static Image ToolboxTilePageCreateButton_Unscaled => lazy_ToolboxTilePageCreateButton_Unscaled.Value;

    public static Image ToolboxTilePageCreateButton_Half => lazy_ToolboxTilePageCreateButton_Half.Value;

    public static Image ToolboxTilePageCreateButton_OneAndAHalf => lazy_ToolboxTilePageCreateButton_OneAndAHalf.Value;

    public static Image ToolboxTilePageCreateButton_Double => lazy_ToolboxTilePageCreateButton_Double.Value;

    /// <summary>
    /// Picks one of five CreateButton variants by size. IconSize.Full maps to the unsuffixed
    /// ToolboxTilePageCreateButton property, and each other member maps to the property with the
    /// matching suffix.
    /// </summary>
    public static Image ToolboxTilePageCreateButtonWithSize(IconSize iconSize)
    {
        // A switch expression evaluates only the arm that matches. For IconSize.Double, only
        // ToolboxTilePageCreateButton_Double is read, and the other four lazy_ fields are not
        // touched.
        var iconFunc = iconSize switch
        {
            IconSize.Half        => ToolboxTilePageCreateButton_Half,
            IconSize.Full        => ToolboxTilePageCreateButton,
            IconSize.Unscaled    => ToolboxTilePageCreateButton_Unscaled,
            IconSize.OneAndAHalf => ToolboxTilePageCreateButton_OneAndAHalf,
            IconSize.Double      => ToolboxTilePageCreateButton_Double,
            _                    => throw new NotSupportedException($"ToolboxTilePageCreateButtonWithSize does not support size {iconSize}")
        };

        // Control reaches this return only for the five named members. Any other value, such as an
        // integer cast to IconSize, is caught by the discard arm, which throws
        // NotSupportedException first.
        return iconFunc;
    }

    /// <summary>
    /// The dark-mode variant is not among the selector's arms, so no IconSize value leads to it and
    /// callers must read this property directly.
    /// </summary>
    public static Image ToolboxTilePageCreateButton_DarkModeAware => lazy_ToolboxTilePageCreateButton_DarkModeAware.Value;

    /// <summary>
    /// CustomWidget follows the CreateButton pattern one for one: a _Raw variant, a plain variant
    /// used for IconSize.Full, four suffixed sizes, a selector and a dark-mode variant.
    /// </summary>
    public static Image ToolboxTilePageCustomWidget_Raw => lazy_ToolboxTilePageCustomWidget_Raw.Value;

    public static Image ToolboxTilePageCustomWidget => lazy_ToolboxTilePageCustomWidget.Value;

    public static Image ToolboxTilePageCustomWidget_Unscaled => lazy_ToolboxTilePageCustomWidget_Unscaled.Value;

    public static Image ToolboxTilePageCustomWidget_Half => lazy_ToolboxTilePageCustomWidget_Half.Value;

    public static Image ToolboxTilePageCustomWidget_OneAndAHalf => lazy_ToolboxTilePageCustomWidget_OneAndAHalf.Value;

    public static Image ToolboxTilePageCustomWidget_Double => lazy_ToolboxTilePageCustomWidget_Double.Value;

    /// <summary>
    /// Worked case: ToolboxTilePageCustomWidgetWithSize(IconSize.Half) matches the first arm and
    /// returns ToolboxTilePageCustomWidget_Half. The order of the arms has no effect, because each
    /// IconSize member appears in exactly one arm.
    /// </summary>
    public static Image ToolboxTilePageCustomWidgetWithSize(IconSize iconSize)
    {
        var iconFunc = iconSize switch
        {
            IconSize.Half        => ToolboxTilePageCustomWidget_Half,
            IconSize.Full        => ToolboxTilePageCustomWidget,
            IconSize.Unscaled    => ToolboxTilePageCustomWidget_Unscaled,
            IconSize.OneAndAHalf => ToolboxTilePageCustomWidget_OneAndAHalf,
            IconSize.Double      => ToolboxTilePageCustomWidget_Double,
            _                    => throw new NotSupportedException($"ToolboxTilePageCustomWidgetWithSize does not support size {iconSize}")
        };

        // The selector does no image work of its own; it scales, clones and stores nothing. It
        // only decides which property supplies the Image that is returned.
        return iconFunc;
    }

    public static Image ToolboxTilePageCustomWidget_DarkModeAware => lazy_ToolboxTilePageCustomWidget_DarkModeAware.Value;

    /// <summary>
    /// Like the dark-mode variant, _Raw has no arm in the selector, so only five of the seven
    /// DataGrid properties can be reached through ToolboxTilePageDataGridWithSize.
    /// </summary>
    public static Image ToolboxTilePageDataGrid_Raw => lazy_ToolboxTilePageDataGrid_Raw.Value;

    public static Image ToolboxTilePageDataGrid => lazy_ToolboxTilePageDataGrid.Value;

    public static Image ToolboxTilePageDataGrid_Unscaled => lazy_ToolboxTilePageDataGrid_Unscaled.Value;

    public static Image ToolboxTilePageDataGrid_Half => lazy_ToolboxTilePageDataGrid_Half.Value;

    public static Image ToolboxTilePageDataGrid_OneAndAHalf => lazy_ToolboxTilePageDataGrid_OneAndAHalf.Value;

    public static Image ToolboxTilePageDataGrid_Double => lazy_ToolboxTilePageDataGrid_Double.Value;

    public static Image ToolboxTilePageDataGridWithSize(IconSize iconSize)
    {
        // IconSize.Unscaled and IconSize.Full are different cases. Unscaled returns
        // ToolboxTilePageDataGrid_Unscaled, and Full returns the plain ToolboxTilePageDataGrid, so
        // each goes to a separate lazy_ field.
        var iconFunc = iconSize switch
        {
            IconSize.Half        => ToolboxTilePageDataGrid_Half,
            IconSize.Full        => ToolboxTilePageDataGrid,
            IconSize.Unscaled    => ToolboxTilePageDataGrid_Unscaled,
            IconSize.OneAndAHalf => ToolboxTilePageDataGrid_OneAndAHalf,
            IconSize.Double      => ToolboxTilePageDataGrid_Double,
            _                    => throw new NotSupportedException($"ToolboxTilePageDataGridWithSize does not support size {iconSize}")
        };

        return iconFunc;
    }

    public static Image ToolboxTilePageDataGrid_DarkModeAware => lazy_ToolboxTilePageDataGrid_DarkModeAware.Value;

    /// <summary>
    /// Each of these expression-bodied properties reads its field's Value again on every access and
    /// stores no result itself, so what it returns is whatever that Value gives at the time of the
    /// call.
    /// </summary>
    public static Image ToolboxTilePageDataView_Raw => lazy_ToolboxTilePageDataView_Raw.Value;

    public static Image ToolboxTilePageDataView => lazy_ToolboxTilePageDataView.Value;

    public static Image ToolboxTilePageDataView_Unscaled => lazy_ToolboxTilePageDataView_Unscaled.Value;

    public static Image ToolboxTilePageDataView_Half => lazy_ToolboxTilePageDataView_Half.Value;

    public static Image ToolboxTilePageDataView_OneAndAHalf => lazy_ToolboxTilePageDataView_OneAndAHalf.Value;

    public static Image ToolboxTilePageDataView_Double => lazy_ToolboxTilePageDataView_Double.Value;

    /// <summary>
    /// The discard arm makes the switch exhaustive, so the compiler gives no warning when IconSize
    /// gains a member. A new member therefore needs an arm added here and in every sibling
    /// selector; otherwise it surfaces only as NotSupportedException at run time.
    /// </summary>
    public static Image ToolboxTilePageDataViewWithSize(IconSize iconSize)
    {
        var iconFunc = iconSize switch
        {
            IconSize.Half        => ToolboxTilePageDataView_Half,
            IconSize.Full        => ToolboxTilePageDataView,
            IconSize.Unscaled    => ToolboxTilePageDataView_Unscaled,
            IconSize.OneAndAHalf => ToolboxTilePageDataView_OneAndAHalf,
            IconSize.Double      => ToolboxTilePageDataView_Double,
            _                    => throw new NotSupportedException($"ToolboxTilePageDataViewWithSize does not support size {iconSize}")
        };

        return iconFunc;
    }

    public static Image ToolboxTilePageDataView_DarkModeAware => lazy_ToolboxTilePageDataView_DarkModeAware.Value;

    /// <summary>
    /// The DatePicker properties link to their fields only by name. Renaming a property or its
    /// lazy_ field without renaming the other breaks the build.
    /// </summary>
    public static Image ToolboxTilePageDatePicker_Raw => lazy_ToolboxTilePageDatePicker_Raw.Value;

    public static Image ToolboxTilePageDatePicker => lazy_ToolboxTilePageDatePicker.Value;

    public static Image ToolboxTilePageDatePicker_Unscaled => lazy_ToolboxTilePageDatePicker_Unscaled.Value;

    public static Image ToolboxTilePageDatePicker_Half => lazy_ToolboxTilePageDatePicker_Half.Value;

    public static Image ToolboxTilePageDatePicker_OneAndAHalf => lazy_ToolboxTilePageDatePicker_OneAndAHalf.Value;

    public static Image ToolboxTilePageDatePicker_Double => lazy_ToolboxTilePageDatePicker_Double.Value;

    /// <summary>
    /// ToolboxTilePageDatePickerWithSize(IconSize.OneAndAHalf) returns
    /// ToolboxTilePageDatePicker_OneAndAHalf. Because that property's Value is read inside the arm,
    /// any exception raised while producing the image comes out of this call.
    /// </summary>
    public static Image ToolboxTilePageDatePickerWithSize(IconSize iconSize)
    {
        var iconFunc = iconSize switch
        {
            IconSize.Half        => ToolboxTilePageDatePicker_Half,
            IconSize.Full        => ToolboxTilePageDatePicker,
            IconSize.Unscaled    => ToolboxTilePageDatePicker_Unscaled,
            IconSize.OneAndAHalf => ToolboxTilePageDatePicker_OneAndAHalf,
            IconSize.Double      => ToolboxTilePageDatePicker_Double,
            _                    => throw new NotSupportedException($"ToolboxTilePageDatePickerWithSize does not support size {iconSize}")
        };

        return iconFunc;
    }

    public static Image ToolboxTilePageDatePicker_DarkModeAware => lazy_ToolboxTilePageDatePicker_DarkModeAware.Value;

    /// <summary>
    /// The DeleteButton variants have the same layout as the icons above: _Raw first, then the
    /// plain variant, then the four sizes the selector can return.
    /// </summary>
    public static Image ToolboxTilePageDeleteButton_Raw => lazy_ToolboxTilePageDeleteButton_Raw.Value;

    public static Image ToolboxTilePageDeleteButton => lazy_ToolboxTilePageDeleteButton.Value;

    public static Image ToolboxTilePageDeleteButton_Unscaled => lazy_ToolboxTilePageDeleteButton_Unscaled.Value;

    public static Image ToolboxTilePageDeleteButton_Half => lazy_ToolboxTilePageDeleteButton_Half.Value;

    public static Image ToolboxTilePageDeleteButton_OneAndAHalf => lazy_ToolboxTilePageDeleteButton_OneAndAHalf.Value;

    public static Image ToolboxTilePageDeleteButton_Double => lazy_ToolboxTilePageDeleteButton_Double.Value;

    /// <summary>
    /// The exception text includes both the method name and the rejected value. For example,
    /// (IconSize)99 gives a message ending in "does not support size 99", because an undefined enum
    /// value formats as its number.
    /// </summary>
    public static Image ToolboxTilePageDeleteButtonWithSize(IconSize iconSize)
    {
        var iconFunc = iconSize switch
        {
            IconSize.Half        => ToolboxTilePageDeleteButton_Half,
            IconSize.Full        => ToolboxTilePageDeleteButton,
            IconSize.Unscaled    => ToolboxTilePageDeleteButton_Unscaled,
            IconSize.OneAndAHalf => ToolboxTilePageDeleteButton_OneAndAHalf,
            IconSize.Double      => ToolboxTilePageDeleteButton_Double,
            _                    => throw new NotSupportedException($"ToolboxTilePageDeleteButtonWithSize does not support size {iconSize}")
        };

        return iconFunc;
    }

    public static Image ToolboxTilePageDeleteButton_DarkModeAware => lazy_ToolboxTilePageDeleteButton_DarkModeAware.Value;

    /// <summary>
    /// DropDown and DropDownButton, which follows, are separate icons with separate properties and
    /// lazy_ fields. Neither group's properties or selector reads the other's fields.
    /// </summary>
    public static Image ToolboxTilePageDropDown_Raw => lazy_ToolboxTilePageDropDown_Raw.Value;

    public static Image ToolboxTilePageDropDown => lazy_ToolboxTilePageDropDown.Value;

    public static Image ToolboxTilePageDropDown_Unscaled => lazy_ToolboxTilePageDropDown_Unscaled.Value;

    public static Image ToolboxTilePageDropDown_Half => lazy_ToolboxTilePageDropDown_Half.Value;

    public static Image ToolboxTilePageDropDown_OneAndAHalf => lazy_ToolboxTilePageDropDown_OneAndAHalf.Value;

    public static Image ToolboxTilePageDropDown_Double => lazy_ToolboxTilePageDropDown_Double.Value;

    /// <summary>
    /// Example: ToolboxTilePageDropDownWithSize(IconSize.Full) returns ToolboxTilePageDropDown
    /// itself, not any of the suffixed variants.
    /// </summary>
    public static Image ToolboxTilePageDropDownWithSize(IconSize iconSize)
    {
        var iconFunc = iconSize switch
        {
            IconSize.Half        => ToolboxTilePageDropDown_Half,
            IconSize.Full        => ToolboxTilePageDropDown,
            IconSize.Unscaled    => ToolboxTilePageDropDown_Unscaled,
            IconSize.OneAndAHalf => ToolboxTilePageDropDown_OneAndAHalf,
            IconSize.Double      => ToolboxTilePageDropDown_Double,
            _                    => throw new NotSupportedException($"ToolboxTilePageDropDownWithSize does not support size {iconSize}")
        };

        return iconFunc;
    }

    public static Image ToolboxTilePageDropDown_DarkModeAware => lazy_ToolboxTilePageDropDown_DarkModeAware.Value;

    /// <summary>
    /// DropDownButton keeps the same seven-property shape, so a caller can switch between the
    /// plain, sized, raw and dark-mode forms just by changing the suffix.
    /// </summary>
    public static Image ToolboxTilePageDropDownButton_Raw => lazy_ToolboxTilePageDropDownButton_Raw.Value;

    public static Image ToolboxTilePageDropDownButton => lazy_ToolboxTilePageDropDownButton.Value;

    public static Image ToolboxTilePageDropDownButton_Unscaled => lazy_ToolboxTilePageDropDownButton_Unscaled.Value;

    public static Image ToolboxTilePageDropDownButton_Half => lazy_ToolboxTilePageDropDownButton_Half.Value;

    public static Image ToolboxTilePageDropDownButton_OneAndAHalf => lazy_ToolboxTilePageDropDownButton_OneAndAHalf.Value;

    public static Image ToolboxTilePageDropDownButton_Double => lazy_ToolboxTilePageDropDownButton_Double.Value;

    /// <summary>
    /// The arms must name DropDownButton properties and not the DropDown ones declared just above.
    /// A wrong name here would still compile and would silently return the other icon.
    /// </summary>
    public static Image ToolboxTilePageDropDownButtonWithSize(IconSize iconSize)
    {
        var iconFunc = iconSize switch
        {
            IconSize.Half        => ToolboxTilePageDropDownButton_Half,
            IconSize.Full        => ToolboxTilePageDropDownButton,
            IconSize.Unscaled    => ToolboxTilePageDropDownButton_Unscaled,
            IconSize.OneAndAHalf => ToolboxTilePageDropDownButton_OneAndAHalf,
            IconSize.Double      => ToolboxTilePageDropDownButton_Double,
            _                    => throw new NotSupportedException($"ToolboxTilePageDropDownButtonWithSize does not support size {iconSize}")
        };

        return iconFunc;
    }

    public static Image ToolboxTilePageDropDownButton_DarkModeAware => lazy_ToolboxTilePageDropDownButton_DarkModeAware.Value;

    /// <summary>
    /// For DynamicImageViewer, each size has its own property, so two sizes never share one lazy_
    /// field.
    /// </summary>
    public static Image ToolboxTilePageDynamicImageViewer_Raw => lazy_ToolboxTilePageDynamicImageViewer_Raw.Value;

    public static Image ToolboxTilePageDynamicImageViewer => lazy_ToolboxTilePageDynamicImageViewer.Value;

    public static Image ToolboxTilePageDynamicImageViewer_Unscaled => lazy_ToolboxTilePageDynamicImageViewer_Unscaled.Value;

    public static Image ToolboxTilePageDynamicImageViewer_Half => lazy_ToolboxTilePageDynamicImageViewer_Half.Value;

    public static Image ToolboxTilePageDynamicImageViewer_OneAndAHalf => lazy_ToolboxTilePageDynamicImageViewer_OneAndAHalf.Value;

    public static Image ToolboxTilePageDynamicImageViewer_Double => lazy_ToolboxTilePageDynamicImageViewer_Double.Value;

    /// <summary>
    /// A caller passing IconSize.OneAndAHalf gets ToolboxTilePageDynamicImageViewer_OneAndAHalf.
    /// The result is decided only by the enum value, with no lookup by string or file.
    /// </summary>
    public static Image ToolboxTilePageDynamicImageViewerWithSize(IconSize iconSize)
    {
        var iconFunc = iconSize switch
        {
            IconSize.Half        => ToolboxTilePageDynamicImageViewer_Half,
            IconSize.Full        => ToolboxTilePageDynamicImageViewer,
            IconSize.Unscaled    => ToolboxTilePageDynamicImageViewer_Unscaled,
            IconSize.OneAndAHalf => ToolboxTilePageDynamicImageViewer_OneAndAHalf,
            IconSize.Double      => ToolboxTilePageDynamicImageViewer_Double,
            _                    => throw new NotSupportedException($"ToolboxTilePageDynamicImageViewerWithSize does not support size {iconSize}")
        };

        return iconFunc;
    }

    /// <summary>
    /// The dark-mode form is exposed on its own, and using it is a choice the caller makes apart
    /// from the size.
    /// </summary>
    public static Image ToolboxTilePageDynamicImageViewer_DarkModeAware => lazy_ToolboxTilePageDynamicImageViewer_DarkModeAware.Value;

    /// <summary>
    /// The DynamicLabel variants repeat the layout used by every icon here, so code written against
    /// one icon's properties works for this one by changing the name.
    /// </summary>
    public static Image ToolboxTilePageDynamicLabel_Raw => lazy_ToolboxTilePageDynamicLabel_Raw.Value;

    public static Image ToolboxTilePageDynamicLabel => lazy_ToolboxTilePageDynamicLabel.Value;

    public static Image ToolboxTilePageDynamicLabel_Unscaled => lazy_ToolboxTilePageDynamicLabel_Unscaled.Value;

    public static Image ToolboxTilePageDynamicLabel_Half => lazy_ToolboxTilePageDynamicLabel_Half.Value;

    public static Image ToolboxTilePageDynamicLabel_OneAndAHalf => lazy_ToolboxTilePageDynamicLabel_OneAndAHalf.Value;

    public static Image ToolboxTilePageDynamicLabel_Double => lazy_ToolboxTilePageDynamicLabel_Double.Value;

    /// <summary>
    /// The selector returns the DynamicLabel variant for the given size; for IconSize.Half that is
    /// ToolboxTilePageDynamicLabel_Half.
    /// </summary>
    public static Image ToolboxTilePageDynamicLabelWithSize(IconSize iconSize)
    {
        var iconFunc = iconSize switch
        {
            IconSize.Half        => ToolboxTilePageDynamicLabel_Half,
            IconSize.Full        => ToolboxTilePageDynamicLabel,
            IconSize.Unscaled    => ToolboxTilePageDynamicLabel_Unscaled,
            IconSize.OneAndAHalf => ToolboxTilePageDynamicLabel_OneAndAHalf,
            IconSize.Double      => ToolboxTilePageDynamicLabel_Double,
            _                    => throw new NotSupportedException($"ToolboxTilePageDynamicLabelWithSize does not support size {iconSize}")
        };

        return iconFunc;
    }

    public static Image ToolboxTilePageDynamicLabel_DarkModeAware => lazy_ToolboxTilePageDynamicLabel_DarkModeAware.Value;

    /// <summary>
    /// Each FileManager property is a read-only static getter with no setter, so callers cannot
    /// replace the image it returns.
    /// </summary>
    public static Image ToolboxTilePageFileManager_Raw => lazy_ToolboxTilePageFileManager_Raw.Value;

    public static Image ToolboxTilePageFileManager => lazy_ToolboxTilePageFileManager.Value;

    public static Image ToolboxTilePageFileManager_Unscaled => lazy_ToolboxTilePageFileManager_Unscaled.Value;

    public static Image ToolboxTilePageFileManager_Half => lazy_ToolboxTilePageFileManager_Half.Value;

    public static Image ToolboxTilePageFileManager_OneAndAHalf => lazy_ToolboxTilePageFileManager_OneAndAHalf.Value;

    public static Image ToolboxTilePageFileManager_Double => lazy_ToolboxTilePageFileManager_Double.Value;

    /// <summary>
    /// Every IconSize member handled by the other selectors is handled the same way here, so the
    /// five sizes behave the same across icons.
    /// </summary>
    public static Image ToolboxTilePageFileManagerWithSize(IconSize iconSize)
    {
        var iconFunc = iconSize switch
        {
            IconSize.Half        => ToolboxTilePageFileManager_Half,
            IconSize.Full        => ToolboxTilePageFileManager,
            IconSize.Unscaled    => ToolboxTilePageFileManager_Unscaled,
            IconSize.OneAndAHalf => ToolboxTilePageFileManager_OneAndAHalf,
            IconSize.Double      => ToolboxTilePageFileManager_Double,
            _                    => throw new NotSupportedException($"ToolboxTilePageFileManagerWithSize does not support size {iconSize}")
        };

        return iconFunc;
    }

    public static Image ToolboxTilePageFileManager_DarkModeAware => lazy_ToolboxTilePageFileManager_DarkModeAware.Value;

    /// <summary>
    /// The GenerateReportButton group is laid out in the same order as the others: _Raw, plain,
    /// _Unscaled, _Half, _OneAndAHalf, _Double, then the selector and the dark-mode variant.
    /// </summary>
    public static Image ToolboxTilePageGenerateReportButton_Raw => lazy_ToolboxTilePageGenerateReportButton_Raw.Value;

    public static Image ToolboxTilePageGenerateReportButton => lazy_ToolboxTilePageGenerateReportButton.Value;

    public static Image ToolboxTilePageGenerateReportButton_Unscaled => lazy_ToolboxTilePageGenerateReportButton_Unscaled.Value;

    public static Image ToolboxTilePageGenerateReportButton_Half => lazy_ToolboxTilePageGenerateReportButton_Half.Value;

    public static Image ToolboxTilePageGenerateReportButton_OneAndAHalf => lazy_ToolboxTilePageGenerateReportButton_OneAndAHalf.Value;

    public static Image ToolboxTilePageGenerateReportButton_Double => lazy_ToolboxTilePageGenerateReportButton_Double.Value;

    /// <summary>
    /// Worked case: ToolboxTilePageGenerateReportButtonWithSize(IconSize.Double) returns
    /// ToolboxTilePageGenerateReportButton_Double. Only that property's lazy_ Value is evaluated.
    /// </summary>
    public static Image ToolboxTilePageGenerateReportButtonWithSize(IconSize iconSize)
    {
        var iconFunc = iconSize switch
        {
            IconSize.Half        => ToolboxTilePageGenerateReportButton_Half,
            IconSize.Full        => ToolboxTilePageGenerateReportButton,
            IconSize.Unscaled    => ToolboxTilePageGenerateReportButton_Unscaled,
            IconSize.OneAndAHalf => ToolboxTilePageGenerateReportButton_OneAndAHalf,
            IconSize.Double      => ToolboxTilePageGenerateReportButton_Double,
            _                    => throw new NotSupportedException($"ToolboxTilePageGenerateReportButtonWithSize does not support size {iconSize}")
        };

        return iconFunc;
    }

    public static Image ToolboxTilePageGenerateReportButton_DarkModeAware => lazy_ToolboxTilePageGenerateReportButton_DarkModeAware.Value;

    /// <summary>
    /// The GroupBox properties are all static, so every caller in the process shares the same lazy_
    /// fields behind them.
    /// </summary>
    public static Image ToolboxTilePageGroupBox_Raw => lazy_ToolboxTilePageGroupBox_Raw.Value;

    public static Image ToolboxTilePageGroupBox => lazy_ToolboxTilePageGroupBox.Value;

    public static Image ToolboxTilePageGroupBox_Unscaled => lazy_ToolboxTilePageGroupBox_Unscaled.Value;

    public static Image ToolboxTilePageGroupBox_Half => lazy_ToolboxTilePageGroupBox_Half.Value;

    public static Image ToolboxTilePageGroupBox_OneAndAHalf => lazy_ToolboxTilePageGroupBox_OneAndAHalf.Value;

    public static Image ToolboxTilePageGroupBox_Double => lazy_ToolboxTilePageGroupBox_Double.Value;

    /// <summary>
    /// The local iconFunc holds the selected Image itself, not a delegate, and it is returned
    /// unchanged.
    /// </summary>
    public static Image ToolboxTilePageGroupBoxWithSize(IconSize iconSize)
    {
        var iconFunc = iconSize switch
        {
            IconSize.Half        => ToolboxTilePageGroupBox_Half,
            IconSize.Full        => ToolboxTilePageGroupBox,
            IconSize.Unscaled    => ToolboxTilePageGroupBox_Unscaled,
            IconSize.OneAndAHalf => ToolboxTilePageGroupBox_OneAndAHalf,
            IconSize.Double      => ToolboxTilePageGroupBox_Double,
            _                    => throw new NotSupportedException($"ToolboxTilePageGroupBoxWithSize does not support size {iconSize}")
        };

        return iconFunc;
    }

    public static Image ToolboxTilePageGroupBox_DarkModeAware => lazy_ToolboxTilePageGroupBox_DarkModeAware.Value;

    /// <summary>
    /// The Header variants differ only in which lazy_ field they read, and none of them takes
    /// parameters.
    /// </summary>
    public static Image ToolboxTilePageHeader_Raw => lazy_ToolboxTilePageHeader_Raw.Value;

    public static Image ToolboxTilePageHeader => lazy_ToolboxTilePageHeader.Value;

    public static Image ToolboxTilePageHeader_Unscaled => lazy_ToolboxTilePageHeader_Unscaled.Value;

    public static Image ToolboxTilePageHeader_Half => lazy_ToolboxTilePageHeader_Half.Value;

    public static Image ToolboxTilePageHeader_OneAndAHalf => lazy_ToolboxTilePageHeader_OneAndAHalf.Value;

    public static Image ToolboxTilePageHeader_Double => lazy_ToolboxTilePageHeader_Double.Value;

    /// <summary>
    /// An out-of-range size raises NotSupportedException instead of falling back to a default
    /// variant, so a bad IconSize never yields a Header image of the wrong scale.
    /// </summary>
    public static Image ToolboxTilePageHeaderWithSize(IconSize iconSize)
    {
        var iconFunc = iconSize switch
        {
            IconSize.Half        => ToolboxTilePageHeader_Half,
            IconSize.Full        => ToolboxTilePageHeader,
            IconSize.Unscaled    => ToolboxTilePageHeader_Unscaled,
            IconSize.OneAndAHalf => ToolboxTilePageHeader_OneAndAHalf,
            IconSize.Double      => ToolboxTilePageHeader_Double,
            _                    => throw new NotSupportedException($"ToolboxTilePageHeaderWithSize does not support size {iconSize}")
        };

        return iconFunc;
    }

    public static Image ToolboxTilePageHeader_DarkModeAware => lazy_ToolboxTilePageHeader_DarkModeAware.Value;

    /// <summary>
    /// The Image icon's properties return the System.Drawing Image type, just as the other icons'
    /// properties do.
    /// </summary>
    public static Image ToolboxTilePageImage_Raw => lazy_ToolboxTilePageImage_Raw.Value;

    public static Image ToolboxTilePageImage => lazy_ToolboxTilePageImage.Value;

    public static Image ToolboxTilePageImage_Unscaled => lazy_ToolboxTilePageImage_Unscaled.Value;

    public static Image ToolboxTilePageImage_Half => lazy_ToolboxTilePageImage_Half.Value;

    public static Image ToolboxTilePageImage_OneAndAHalf => lazy_ToolboxTilePageImage_OneAndAHalf.Value;

    public static Image ToolboxTilePageImage_Double => lazy_ToolboxTilePageImage_Double.Value;

    /// <summary>
    /// IconSize.Full returns ToolboxTilePageImage, and each other named member returns the property
    /// with the same suffix.
    /// </summary>
    public static Image ToolboxTilePageImageWithSize(IconSize iconSize)
    {
        var iconFunc = iconSize switch
        {
            IconSize.Half        => ToolboxTilePageImage_Half,
            IconSize.Full        => ToolboxTilePageImage,
            IconSize.Unscaled    => ToolboxTilePageImage_Unscaled,
            IconSize.OneAndAHalf => ToolboxTilePageImage_OneAndAHalf,
            IconSize.Double      => ToolboxTilePageImage_Double,
            _                    => throw new NotSupportedException($"ToolboxTilePageImageWithSize does not support size {iconSize}")
        };

        return iconFunc;
    }

    public static Image ToolboxTilePageImage_DarkModeAware => lazy_ToolboxTilePageImage_DarkModeAware.Value;

    /// <summary>
    /// ImageUploader has the same seven variants, each tied to a lazy_ field of the same name.
    /// </summary>
    public static Image ToolboxTilePageImageUploader_Raw => lazy_ToolboxTilePageImageUploader_Raw.Value;

    public static Image ToolboxTilePageImageUploader => lazy_ToolboxTilePageImageUploader.Value;

    public static Image ToolboxTilePageImageUploader_Unscaled => lazy_ToolboxTilePageImageUploader_Unscaled.Value;

    public static Image ToolboxTilePageImageUploader_Half => lazy_ToolboxTilePageImageUploader_Half.Value;

    public static Image ToolboxTilePageImageUploader_OneAndAHalf => lazy_ToolboxTilePageImageUploader_OneAndAHalf.Value;

    public static Image ToolboxTilePageImageUploader_Double => lazy_ToolboxTilePageImageUploader_Double.Value;

    /// <summary>
    /// Calling ToolboxTilePageImageUploaderWithSize(IconSize.Unscaled) returns
    /// ToolboxTilePageImageUploader_Unscaled, which reads its own field and leaves the Half,
    /// OneAndAHalf and Double fields untouched.
    /// </summary>
    public static Image ToolboxTilePageImageUploaderWithSize(IconSize iconSize)
    {
        var iconFunc = iconSize switch
        {
            IconSize.Half        => ToolboxTilePageImageUploader_Half,
            IconSize.Full        => ToolboxTilePageImageUploader,
            IconSize.Unscaled    => ToolboxTilePageImageUploader_Unscaled,
            IconSize.OneAndAHalf => ToolboxTilePageImageUploader_OneAndAHalf,
            IconSize.Double      => ToolboxTilePageImageUploader_Double,
            _                    => throw new NotSupportedException($"ToolboxTilePageImageUploaderWithSize does not support size {iconSize}")
        };

        return iconFunc;
    }

    public static Image ToolboxTilePageImageUploader_DarkModeAware => lazy_ToolboxTilePageImageUploader_DarkModeAware.Value;

    /// <summary>
    /// InputReferenceSetSelector exposes a _Raw variant, a plain variant and four sizes, each read
    /// directly from its own lazy_ field.
    /// </summary>
    public static Image ToolboxTilePageInputReferenceSetSelector_Raw => lazy_ToolboxTilePageInputReferenceSetSelector_Raw.Value;

    public static Image ToolboxTilePageInputReferenceSetSelector => lazy_ToolboxTilePageInputReferenceSetSelector.Value;

    public static Image ToolboxTilePageInputReferenceSetSelector_Unscaled => lazy_ToolboxTilePageInputReferenceSetSelector_Unscaled.Value;

    public static Image ToolboxTilePageInputReferenceSetSelector_Half => lazy_ToolboxTilePageInputReferenceSetSelector_Half.Value;

    public static Image ToolboxTilePageInputReferenceSetSelector_OneAndAHalf => lazy_ToolboxTilePageInputReferenceSetSelector_OneAndAHalf.Value;

    /// <summary>
    /// As with every other icon, the _Double variant is read independently of its siblings, so
    /// reading it triggers only its own field's Value.
    /// </summary>
    public static Image ToolboxTilePageInputReferenceSetSelector_Double => lazy_ToolboxTilePageInputReferenceSetSelector_Double.Value;
}
