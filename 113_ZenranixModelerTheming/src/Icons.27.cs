/*
 * Exposes toolbox tile icons as static System.Drawing.Image properties, grouped by icon into
 * variants such as raw, standard, unscaled, half, one-and-a-half, double and dark-mode-aware.
 * Every getter returns the Value of a field named lazy_ plus the property's own name on the
 * partial Icons class. Beside the sized variants of an icon sits a WithSize method that uses a
 * switch to turn an IconSize into one of five of those properties, so a caller can choose the
 * scale at run time. The raw and dark-mode-aware variants are reachable only by name, never
 * through WithSize. The lazy_ fields are the only state read here, and the getters impose no order
 * of calls. The CA1416 suppression silences the platform-compatibility analyzer for the
 * System.Drawing types used throughout.
 */
namespace Zenranix.Modeler.Theming;

#pragma warning disable CA1416

public partial class Icons
{
    /// <summary>
    /// The standard-size reference selector image. The getter does no work of its own beyond
    /// reading its lazy_ field, so whatever it costs to produce the image lies with that field, not
    /// with this property.
    /// </summary>
    public static System.Drawing.Image ToolboxTilePageReferenceSelector
    {
        get => Icons.lazy_ToolboxTilePageReferenceSelector.Value;
    }
    /// <summary>
    /// This _Unscaled variant is what WithSize returns for IconSize.Normal, not for
    /// IconSize.Standard. Keep that pairing in mind when renaming either an enum member or a
    /// property, because the names do not line up.
    /// </summary>
    public static System.Drawing.Image ToolboxTilePageReferenceSelector_Unscaled
    {
        get => Icons.lazy_ToolboxTilePageReferenceSelector_Unscaled.Value;
    }
    /// <summary>
    /// Reached from the switch below only through IconSize.Half.
    /// </summary>
    public static System.Drawing.Image ToolboxTilePageReferenceSelector_Half
    {
        get => Icons.lazy_ToolboxTilePageReferenceSelector_Half.Value;
    }
    /// <summary>
    /// Like its siblings, this is a read-only static property with no setter. The image it returns
    /// can only change through its lazy_ field.
    /// </summary>
    public static System.Drawing.Image ToolboxTilePageReferenceSelector_OneAndAHalf
    {
        get => Icons.lazy_ToolboxTilePageReferenceSelector_OneAndAHalf.Value;
    }
    public static System.Drawing.Image ToolboxTilePageReferenceSelector_Double
    {
        get => Icons.lazy_ToolboxTilePageReferenceSelector_Double.Value;
    }
    /// <summary>
    /// Maps an IconSize to one of the five sized properties above. For example, IconSize.Double
    /// returns ToolboxTilePageReferenceSelector_Double and IconSize.Standard returns the unsuffixed
    /// property. The result is exactly what reading that property directly gives, because each arm
    /// only evaluates the property getter.
    /// </summary>
    public static System.Drawing.Image ToolboxTilePageReferenceSelectorWithSize(Zenranix.Modeler.Theming.IconSize iconSize)
    {
        // Only the matched arm is evaluated, so asking for Half never touches the Double field.
        // The discard arm throws NotSupportedException for any value outside the five listed
        // members. An undefined value such as (IconSize)99 prints as its number through ToString,
        // giving "...does not support size 99".
        return iconSize switch
        {
            Zenranix.Modeler.Theming.IconSize.Half => ToolboxTilePageReferenceSelector_Half,
            Zenranix.Modeler.Theming.IconSize.Standard => ToolboxTilePageReferenceSelector,
            Zenranix.Modeler.Theming.IconSize.Normal => ToolboxTilePageReferenceSelector_Unscaled,
            Zenranix.Modeler.Theming.IconSize.OneAndAHalf => ToolboxTilePageReferenceSelector_OneAndAHalf,
            Zenranix.Modeler.Theming.IconSize.Double => ToolboxTilePageReferenceSelector_Double,
            _ => throw new System.NotSupportedException("ToolboxTilePageReferenceSelectorWithSize does not support size " + iconSize.ToString()),
        };
    }
    /// <summary>
    /// The WithSize switch never returns this dark-mode-aware image, so a caller who wants it must
    /// name this property directly.
    /// </summary>
    public static System.Drawing.Image ToolboxTilePageReferenceSelector_DarkModeAware
    {
        get => Icons.lazy_ToolboxTilePageReferenceSelector_DarkModeAware.Value;
    }

    /// <summary>
    /// The raw variant is, alongside _DarkModeAware, one that WithSize cannot hand out. Reading it
    /// goes straight to its own lazy_ field.
    /// </summary>
    public static System.Drawing.Image ToolboxTilePageReferenceSetSelector_Raw
    {
        get => Icons.lazy_ToolboxTilePageReferenceSetSelector_Raw.Value;
    }
    /// <summary>
    /// Returned for IconSize.Standard by ToolboxTilePageReferenceSetSelectorWithSize.
    /// </summary>
    public static System.Drawing.Image ToolboxTilePageReferenceSetSelector
    {
        get => Icons.lazy_ToolboxTilePageReferenceSetSelector.Value;
    }
    /// <summary>
    /// Selected by IconSize.Normal. A search for "Normal" will not find this property, because the
    /// suffix and the enum member name differ.
    /// </summary>
    public static System.Drawing.Image ToolboxTilePageReferenceSetSelector_Unscaled
    {
        get => Icons.lazy_ToolboxTilePageReferenceSetSelector_Unscaled.Value;
    }
    public static System.Drawing.Image ToolboxTilePageReferenceSetSelector_Half
    {
        get => Icons.lazy_ToolboxTilePageReferenceSetSelector_Half.Value;
    }
    public static System.Drawing.Image ToolboxTilePageReferenceSetSelector_OneAndAHalf
    {
        get => Icons.lazy_ToolboxTilePageReferenceSetSelector_OneAndAHalf.Value;
    }
    public static System.Drawing.Image ToolboxTilePageReferenceSetSelector_Double
    {
        get => Icons.lazy_ToolboxTilePageReferenceSetSelector_Double.Value;
    }
    /// <summary>
    /// Same five-arm mapping as the reference selector; for example, IconSize.Half yields
    /// ToolboxTilePageReferenceSetSelector_Half. The last arm is a discard, so the compiler gives
    /// no warning when a member is added to IconSize. Such a member falls through to the throw
    /// until an arm for it is added here and in the other WithSize methods.
    /// </summary>
    public static System.Drawing.Image ToolboxTilePageReferenceSetSelectorWithSize(Zenranix.Modeler.Theming.IconSize iconSize)
    {
        // The exception message is a hard-coded string rather than nameof. Renaming the method
        // therefore leaves the old name in the message text.
        return iconSize switch
        {
            Zenranix.Modeler.Theming.IconSize.Half => ToolboxTilePageReferenceSetSelector_Half,
            Zenranix.Modeler.Theming.IconSize.Standard => ToolboxTilePageReferenceSetSelector,
            Zenranix.Modeler.Theming.IconSize.Normal => ToolboxTilePageReferenceSetSelector_Unscaled,
            Zenranix.Modeler.Theming.IconSize.OneAndAHalf => ToolboxTilePageReferenceSetSelector_OneAndAHalf,
            Zenranix.Modeler.Theming.IconSize.Double => ToolboxTilePageReferenceSetSelector_Double,
            _ => throw new System.NotSupportedException("ToolboxTilePageReferenceSetSelectorWithSize does not support size " + iconSize.ToString()),
        };
    }
    /// <summary>
    /// Kept apart from the scaled family; no IconSize value leads here.
    /// </summary>
    public static System.Drawing.Image ToolboxTilePageReferenceSetSelector_DarkModeAware
    {
        get => Icons.lazy_ToolboxTilePageReferenceSetSelector_DarkModeAware.Value;
    }

    /// <summary>
    /// The ReportDateParameter group begins here. Like the groups before it, it has a raw image, a
    /// standard image, an unscaled image, three scaled sizes, a size selector and a dark-mode-aware
    /// image. Each getter reads a lazy_ field whose name matches the property.
    /// </summary>
    public static System.Drawing.Image ToolboxTilePageReportDateParameter_Raw
    {
        get => Icons.lazy_ToolboxTilePageReportDateParameter_Raw.Value;
    }
    public static System.Drawing.Image ToolboxTilePageReportDateParameter
    {
        get => Icons.lazy_ToolboxTilePageReportDateParameter.Value;
    }
    /// <summary>
    /// IconSize.Normal maps here rather than to the unsuffixed property.
    /// </summary>
    public static System.Drawing.Image ToolboxTilePageReportDateParameter_Unscaled
    {
        get => Icons.lazy_ToolboxTilePageReportDateParameter_Unscaled.Value;
    }
    public static System.Drawing.Image ToolboxTilePageReportDateParameter_Half
    {
        get => Icons.lazy_ToolboxTilePageReportDateParameter_Half.Value;
    }
    public static System.Drawing.Image ToolboxTilePageReportDateParameter_OneAndAHalf
    {
        get => Icons.lazy_ToolboxTilePageReportDateParameter_OneAndAHalf.Value;
    }
    public static System.Drawing.Image ToolboxTilePageReportDateParameter_Double
    {
        get => Icons.lazy_ToolboxTilePageReportDateParameter_Double.Value;
    }
    /// <summary>
    /// Example: IconSize.OneAndAHalf returns ToolboxTilePageReportDateParameter_OneAndAHalf. Any
    /// exception raised while producing that image passes through this method unchanged, because
    /// the arm simply reads the property.
    /// </summary>
    public static System.Drawing.Image ToolboxTilePageReportDateParameterWithSize(Zenranix.Modeler.Theming.IconSize iconSize)
    {
        // The arms are constant patterns on distinct enum members, so their order has no effect on
        // which image is returned.
        return iconSize switch
        {
            Zenranix.Modeler.Theming.IconSize.Half => ToolboxTilePageReportDateParameter_Half,
            Zenranix.Modeler.Theming.IconSize.Standard => ToolboxTilePageReportDateParameter,
            Zenranix.Modeler.Theming.IconSize.Normal => ToolboxTilePageReportDateParameter_Unscaled,
            Zenranix.Modeler.Theming.IconSize.OneAndAHalf => ToolboxTilePageReportDateParameter_OneAndAHalf,
            Zenranix.Modeler.Theming.IconSize.Double => ToolboxTilePageReportDateParameter_Double,
            _ => throw new System.NotSupportedException("ToolboxTilePageReportDateParameterWithSize does not support size " + iconSize.ToString()),
        };
    }
    /// <summary>
    /// Not part of the size switch above, so its scale does not follow the IconSize a caller
    /// passes.
    /// </summary>
    public static System.Drawing.Image ToolboxTilePageReportDateParameter_DarkModeAware
    {
        get => Icons.lazy_ToolboxTilePageReportDateParameter_DarkModeAware.Value;
    }

    /// <summary>
    /// The ReportGrid group follows the same layout, starting with the raw image.
    /// </summary>
    public static System.Drawing.Image ToolboxTilePageReportGrid_Raw
    {
        get => Icons.lazy_ToolboxTilePageReportGrid_Raw.Value;
    }
    /// <summary>
    /// The unsuffixed ReportGrid image, chosen by IconSize.Standard.
    /// </summary>
    public static System.Drawing.Image ToolboxTilePageReportGrid
    {
        get => Icons.lazy_ToolboxTilePageReportGrid.Value;
    }
    public static System.Drawing.Image ToolboxTilePageReportGrid_Unscaled
    {
        get => Icons.lazy_ToolboxTilePageReportGrid_Unscaled.Value;
    }
    public static System.Drawing.Image ToolboxTilePageReportGrid_Half
    {
        get => Icons.lazy_ToolboxTilePageReportGrid_Half.Value;
    }
    public static System.Drawing.Image ToolboxTilePageReportGrid_OneAndAHalf
    {
        get => Icons.lazy_ToolboxTilePageReportGrid_OneAndAHalf.Value;
    }
    public static System.Drawing.Image ToolboxTilePageReportGrid_Double
    {
        get => Icons.lazy_ToolboxTilePageReportGrid_Double.Value;
    }
    /// <summary>
    /// Example: IconSize.Normal returns ToolboxTilePageReportGrid_Unscaled, and IconSize.Standard
    /// returns ToolboxTilePageReportGrid. These two sizes are easy to swap by mistake when editing
    /// the arms.
    /// </summary>
    public static System.Drawing.Image ToolboxTilePageReportGridWithSize(Zenranix.Modeler.Theming.IconSize iconSize)
    {
        // The throw is an expression inside the switch, so no size outside the five listed members
        // ever produces an image. A size that came from casting an integer or parsing text can
        // reach this throw.
        return iconSize switch
        {
            Zenranix.Modeler.Theming.IconSize.Half => ToolboxTilePageReportGrid_Half,
            Zenranix.Modeler.Theming.IconSize.Standard => ToolboxTilePageReportGrid,
            Zenranix.Modeler.Theming.IconSize.Normal => ToolboxTilePageReportGrid_Unscaled,
            Zenranix.Modeler.Theming.IconSize.OneAndAHalf => ToolboxTilePageReportGrid_OneAndAHalf,
            Zenranix.Modeler.Theming.IconSize.Double => ToolboxTilePageReportGrid_Double,
            _ => throw new System.NotSupportedException("ToolboxTilePageReportGridWithSize does not support size " + iconSize.ToString()),
        };
    }
    /// <summary>
    /// A dark-mode-aware ReportGrid image, reached only by this name.
    /// </summary>
    public static System.Drawing.Image ToolboxTilePageReportGrid_DarkModeAware
    {
        get => Icons.lazy_ToolboxTilePageReportGrid_DarkModeAware.Value;
    }

    /// <summary>
    /// Start of the ReportParameter group, whose members mirror the ReportDateParameter ones with
    /// their own lazy_ fields.
    /// </summary>
    public static System.Drawing.Image ToolboxTilePageReportParameter_Raw
    {
        get => Icons.lazy_ToolboxTilePageReportParameter_Raw.Value;
    }
    public static System.Drawing.Image ToolboxTilePageReportParameter
    {
        get => Icons.lazy_ToolboxTilePageReportParameter.Value;
    }
    public static System.Drawing.Image ToolboxTilePageReportParameter_Unscaled
    {
        get => Icons.lazy_ToolboxTilePageReportParameter_Unscaled.Value;
    }
    public static System.Drawing.Image ToolboxTilePageReportParameter_Half
    {
        get => Icons.lazy_ToolboxTilePageReportParameter_Half.Value;
    }
    public static System.Drawing.Image ToolboxTilePageReportParameter_OneAndAHalf
    {
        get => Icons.lazy_ToolboxTilePageReportParameter_OneAndAHalf.Value;
    }
    public static System.Drawing.Image ToolboxTilePageReportParameter_Double
    {
        get => Icons.lazy_ToolboxTilePageReportParameter_Double.Value;
    }
    /// <summary>
    /// Example: IconSize.Half returns ToolboxTilePageReportParameter_Half. This method never falls
    /// back to another size when a request fails; it either returns one of the five properties or
    /// throws.
    /// </summary>
    public static System.Drawing.Image ToolboxTilePageReportParameterWithSize(Zenranix.Modeler.Theming.IconSize iconSize)
    {
        // iconSize.ToString() runs only on the failing path, so building the message costs nothing
        // when a supported size is passed.
        return iconSize switch
        {
            Zenranix.Modeler.Theming.IconSize.Half => ToolboxTilePageReportParameter_Half,
            Zenranix.Modeler.Theming.IconSize.Standard => ToolboxTilePageReportParameter,
            Zenranix.Modeler.Theming.IconSize.Normal => ToolboxTilePageReportParameter_Unscaled,
            Zenranix.Modeler.Theming.IconSize.OneAndAHalf => ToolboxTilePageReportParameter_OneAndAHalf,
            Zenranix.Modeler.Theming.IconSize.Double => ToolboxTilePageReportParameter_Double,
            _ => throw new System.NotSupportedException("ToolboxTilePageReportParameterWithSize does not support size " + iconSize.ToString()),
        };
    }
    /// <summary>
    /// Separate from the five sizes the switch above can return.
    /// </summary>
    public static System.Drawing.Image ToolboxTilePageReportParameter_DarkModeAware
    {
        get => Icons.lazy_ToolboxTilePageReportParameter_DarkModeAware.Value;
    }

    /// <summary>
    /// The SaveButton group starts with its raw image.
    /// </summary>
    public static System.Drawing.Image ToolboxTilePageSaveButton_Raw
    {
        get => Icons.lazy_ToolboxTilePageSaveButton_Raw.Value;
    }
    /// <summary>
    /// The standard SaveButton image, also returned by the WithSize method for IconSize.Standard.
    /// </summary>
    public static System.Drawing.Image ToolboxTilePageSaveButton
    {
        get => Icons.lazy_ToolboxTilePageSaveButton.Value;
    }
    public static System.Drawing.Image ToolboxTilePageSaveButton_Unscaled
    {
        get => Icons.lazy_ToolboxTilePageSaveButton_Unscaled.Value;
    }
    public static System.Drawing.Image ToolboxTilePageSaveButton_Half
    {
        get => Icons.lazy_ToolboxTilePageSaveButton_Half.Value;
    }
    public static System.Drawing.Image ToolboxTilePageSaveButton_OneAndAHalf
    {
        get => Icons.lazy_ToolboxTilePageSaveButton_OneAndAHalf.Value;
    }
    public static System.Drawing.Image ToolboxTilePageSaveButton_Double
    {
        get => Icons.lazy_ToolboxTilePageSaveButton_Double.Value;
    }
    /// <summary>
    /// Example: IconSize.Double returns ToolboxTilePageSaveButton_Double. The return type is the
    /// abstract Image, so the concrete image class is whatever the lazy_ field supplies.
    /// </summary>
    public static System.Drawing.Image ToolboxTilePageSaveButtonWithSize(Zenranix.Modeler.Theming.IconSize iconSize)
    {
        // The arm names must match the property names exactly. A renamed property breaks this
        // switch at compile time, but the quoted method name in the message does not.
        return iconSize switch
        {
            Zenranix.Modeler.Theming.IconSize.Half => ToolboxTilePageSaveButton_Half,
            Zenranix.Modeler.Theming.IconSize.Standard => ToolboxTilePageSaveButton,
            Zenranix.Modeler.Theming.IconSize.Normal => ToolboxTilePageSaveButton_Unscaled,
            Zenranix.Modeler.Theming.IconSize.OneAndAHalf => ToolboxTilePageSaveButton_OneAndAHalf,
            Zenranix.Modeler.Theming.IconSize.Double => ToolboxTilePageSaveButton_Double,
            _ => throw new System.NotSupportedException("ToolboxTilePageSaveButtonWithSize does not support size " + iconSize.ToString()),
        };
    }
    /// <summary>
    /// The SaveButton image meant for dark-mode-aware use, outside the size mapping.
    /// </summary>
    public static System.Drawing.Image ToolboxTilePageSaveButton_DarkModeAware
    {
        get => Icons.lazy_ToolboxTilePageSaveButton_DarkModeAware.Value;
    }

    /// <summary>
    /// The ScrollContainer group begins with its raw image.
    /// </summary>
    public static System.Drawing.Image ToolboxTilePageScrollContainer_Raw
    {
        get => Icons.lazy_ToolboxTilePageScrollContainer_Raw.Value;
    }
    public static System.Drawing.Image ToolboxTilePageScrollContainer
    {
        get => Icons.lazy_ToolboxTilePageScrollContainer.Value;
    }
    public static System.Drawing.Image ToolboxTilePageScrollContainer_Unscaled
    {
        get => Icons.lazy_ToolboxTilePageScrollContainer_Unscaled.Value;
    }
    public static System.Drawing.Image ToolboxTilePageScrollContainer_Half
    {
        get => Icons.lazy_ToolboxTilePageScrollContainer_Half.Value;
    }
    public static System.Drawing.Image ToolboxTilePageScrollContainer_OneAndAHalf
    {
        get => Icons.lazy_ToolboxTilePageScrollContainer_OneAndAHalf.Value;
    }
    public static System.Drawing.Image ToolboxTilePageScrollContainer_Double
    {
        get => Icons.lazy_ToolboxTilePageScrollContainer_Double.Value;
    }
    /// <summary>
    /// Example: IconSize.OneAndAHalf returns ToolboxTilePageScrollContainer_OneAndAHalf. Being
    /// static, this method needs no Icons instance and can be called as
    /// Icons.ToolboxTilePageScrollContainerWithSize(size).
    /// </summary>
    public static System.Drawing.Image ToolboxTilePageScrollContainerWithSize(Zenranix.Modeler.Theming.IconSize iconSize)
    {
        // Any IconSize member other than Half, Standard, Normal, OneAndAHalf or Double reaches the
        // throw here.
        return iconSize switch
        {
            Zenranix.Modeler.Theming.IconSize.Half => ToolboxTilePageScrollContainer_Half,
            Zenranix.Modeler.Theming.IconSize.Standard => ToolboxTilePageScrollContainer,
            Zenranix.Modeler.Theming.IconSize.Normal => ToolboxTilePageScrollContainer_Unscaled,
            Zenranix.Modeler.Theming.IconSize.OneAndAHalf => ToolboxTilePageScrollContainer_OneAndAHalf,
            Zenranix.Modeler.Theming.IconSize.Double => ToolboxTilePageScrollContainer_Double,
            _ => throw new System.NotSupportedException("ToolboxTilePageScrollContainerWithSize does not support size " + iconSize.ToString()),
        };
    }
    /// <summary>
    /// The dark-mode-aware ScrollContainer image, not selectable by size.
    /// </summary>
    public static System.Drawing.Image ToolboxTilePageScrollContainer_DarkModeAware
    {
        get => Icons.lazy_ToolboxTilePageScrollContainer_DarkModeAware.Value;
    }

    /// <summary>
    /// ShowUserTaskPageButton group, laid out like the others: raw, sized, selector and
    /// dark-mode-aware members.
    /// </summary>
    public static System.Drawing.Image ToolboxTilePageShowUserTaskPageButton_Raw
    {
        get => Icons.lazy_ToolboxTilePageShowUserTaskPageButton_Raw.Value;
    }
    public static System.Drawing.Image ToolboxTilePageShowUserTaskPageButton
    {
        get => Icons.lazy_ToolboxTilePageShowUserTaskPageButton.Value;
    }
    public static System.Drawing.Image ToolboxTilePageShowUserTaskPageButton_Unscaled
    {
        get => Icons.lazy_ToolboxTilePageShowUserTaskPageButton_Unscaled.Value;
    }
    public static System.Drawing.Image ToolboxTilePageShowUserTaskPageButton_Half
    {
        get => Icons.lazy_ToolboxTilePageShowUserTaskPageButton_Half.Value;
    }
    public static System.Drawing.Image ToolboxTilePageShowUserTaskPageButton_OneAndAHalf
    {
        get => Icons.lazy_ToolboxTilePageShowUserTaskPageButton_OneAndAHalf.Value;
    }
    public static System.Drawing.Image ToolboxTilePageShowUserTaskPageButton_Double
    {
        get => Icons.lazy_ToolboxTilePageShowUserTaskPageButton_Double.Value;
    }
    /// <summary>
    /// Example: IconSize.Normal returns ToolboxTilePageShowUserTaskPageButton_Unscaled. Only that
    /// one property getter is evaluated, so the other four sized images are not touched by this
    /// call.
    /// </summary>
    public static System.Drawing.Image ToolboxTilePageShowUserTaskPageButtonWithSize(Zenranix.Modeler.Theming.IconSize iconSize)
    {
        // The discard turns an unmatched size into NotSupportedException rather than returning
        // null, so callers never receive a missing image from this method.
        return iconSize switch
        {
            Zenranix.Modeler.Theming.IconSize.Half => ToolboxTilePageShowUserTaskPageButton_Half,
            Zenranix.Modeler.Theming.IconSize.Standard => ToolboxTilePageShowUserTaskPageButton,
            Zenranix.Modeler.Theming.IconSize.Normal => ToolboxTilePageShowUserTaskPageButton_Unscaled,
            Zenranix.Modeler.Theming.IconSize.OneAndAHalf => ToolboxTilePageShowUserTaskPageButton_OneAndAHalf,
            Zenranix.Modeler.Theming.IconSize.Double => ToolboxTilePageShowUserTaskPageButton_Double,
            _ => throw new System.NotSupportedException("ToolboxTilePageShowUserTaskPageButtonWithSize does not support size " + iconSize.ToString()),
        };
    }
    /// <summary>
    /// Reachable only by name, like every _DarkModeAware property in this class.
    /// </summary>
    public static System.Drawing.Image ToolboxTilePageShowUserTaskPageButton_DarkModeAware
    {
        get => Icons.lazy_ToolboxTilePageShowUserTaskPageButton_DarkModeAware.Value;
    }

    /// <summary>
    /// ShowWorkflowAdminPageButton group, beginning with its raw image.
    /// </summary>
    public static System.Drawing.Image ToolboxTilePageShowWorkflowAdminPageButton_Raw
    {
        get => Icons.lazy_ToolboxTilePageShowWorkflowAdminPageButton_Raw.Value;
    }
    public static System.Drawing.Image ToolboxTilePageShowWorkflowAdminPageButton
    {
        get => Icons.lazy_ToolboxTilePageShowWorkflowAdminPageButton.Value;
    }
    public static System.Drawing.Image ToolboxTilePageShowWorkflowAdminPageButton_Unscaled
    {
        get => Icons.lazy_ToolboxTilePageShowWorkflowAdminPageButton_Unscaled.Value;
    }
    public static System.Drawing.Image ToolboxTilePageShowWorkflowAdminPageButton_Half
    {
        get => Icons.lazy_ToolboxTilePageShowWorkflowAdminPageButton_Half.Value;
    }
    public static System.Drawing.Image ToolboxTilePageShowWorkflowAdminPageButton_OneAndAHalf
    {
        get => Icons.lazy_ToolboxTilePageShowWorkflowAdminPageButton_OneAndAHalf.Value;
    }
    public static System.Drawing.Image ToolboxTilePageShowWorkflowAdminPageButton_Double
    {
        get => Icons.lazy_ToolboxTilePageShowWorkflowAdminPageButton_Double.Value;
    }
    /// <summary>
    /// Example: IconSize.Standard returns ToolboxTilePageShowWorkflowAdminPageButton, the
    /// unsuffixed property, and not the _Unscaled one.
    /// </summary>
    public static System.Drawing.Image ToolboxTilePageShowWorkflowAdminPageButtonWithSize(Zenranix.Modeler.Theming.IconSize iconSize)
    {
        // Adding a size requires a new property here and a new arm in this switch. Without the
        // arm, callers using the new size hit the throw below.
        return iconSize switch
        {
            Zenranix.Modeler.Theming.IconSize.Half => ToolboxTilePageShowWorkflowAdminPageButton_Half,
            Zenranix.Modeler.Theming.IconSize.Standard => ToolboxTilePageShowWorkflowAdminPageButton,
            Zenranix.Modeler.Theming.IconSize.Normal => ToolboxTilePageShowWorkflowAdminPageButton_Unscaled,
            Zenranix.Modeler.Theming.IconSize.OneAndAHalf => ToolboxTilePageShowWorkflowAdminPageButton_OneAndAHalf,
            Zenranix.Modeler.Theming.IconSize.Double => ToolboxTilePageShowWorkflowAdminPageButton_Double,
            _ => throw new System.NotSupportedException("ToolboxTilePageShowWorkflowAdminPageButtonWithSize does not support size " + iconSize.ToString()),
        };
    }
    /// <summary>
    /// A dark-mode-aware image for the workflow admin page button, outside the WithSize mapping.
    /// </summary>
    public static System.Drawing.Image ToolboxTilePageShowWorkflowAdminPageButton_DarkModeAware
    {
        get => Icons.lazy_ToolboxTilePageShowWorkflowAdminPageButton_DarkModeAware.Value;
    }

    /// <summary>
    /// The SidebarToggle group starts here with its raw image.
    /// </summary>
    public static System.Drawing.Image ToolboxTilePageSidebarToggle_Raw
    {
        get => Icons.lazy_ToolboxTilePageSidebarToggle_Raw.Value;
    }
    public static System.Drawing.Image ToolboxTilePageSidebarToggle
    {
        get => Icons.lazy_ToolboxTilePageSidebarToggle.Value;
    }
    public static System.Drawing.Image ToolboxTilePageSidebarToggle_Unscaled
    {
        get => Icons.lazy_ToolboxTilePageSidebarToggle_Unscaled.Value;
    }
    public static System.Drawing.Image ToolboxTilePageSidebarToggle_Half
    {
        get => Icons.lazy_ToolboxTilePageSidebarToggle_Half.Value;
    }
    public static System.Drawing.Image ToolboxTilePageSidebarToggle_OneAndAHalf
    {
        get => Icons.lazy_ToolboxTilePageSidebarToggle_OneAndAHalf.Value;
    }
    public static System.Drawing.Image ToolboxTilePageSidebarToggle_Double
    {
        get => Icons.lazy_ToolboxTilePageSidebarToggle_Double.Value;
    }
    /// <summary>
    /// Example: IconSize.Half returns ToolboxTilePageSidebarToggle_Half. Passing the same size
    /// twice reads the same property twice, so both calls return whatever its lazy_ field's Value
    /// gives at that moment.
    /// </summary>
    public static System.Drawing.Image ToolboxTilePageSidebarToggleWithSize(Zenranix.Modeler.Theming.IconSize iconSize)
    {
        // The failure message names this method by a quoted literal and the bad size by its
        // ToString text.
        return iconSize switch
        {
            Zenranix.Modeler.Theming.IconSize.Half => ToolboxTilePageSidebarToggle_Half,
            Zenranix.Modeler.Theming.IconSize.Standard => ToolboxTilePageSidebarToggle,
            Zenranix.Modeler.Theming.IconSize.Normal => ToolboxTilePageSidebarToggle_Unscaled,
            Zenranix.Modeler.Theming.IconSize.OneAndAHalf => ToolboxTilePageSidebarToggle_OneAndAHalf,
            Zenranix.Modeler.Theming.IconSize.Double => ToolboxTilePageSidebarToggle_Double,
            _ => throw new System.NotSupportedException("ToolboxTilePageSidebarToggleWithSize does not support size " + iconSize.ToString()),
        };
    }
    /// <summary>
    /// This SidebarToggle variant is never returned by the WithSize method above.
    /// </summary>
    public static System.Drawing.Image ToolboxTilePageSidebarToggle_DarkModeAware
    {
        get => Icons.lazy_ToolboxTilePageSidebarToggle_DarkModeAware.Value;
    }

    /// <summary>
    /// The SignInButton group, raw image first.
    /// </summary>
    public static System.Drawing.Image ToolboxTilePageSignInButton_Raw
    {
        get => Icons.lazy_ToolboxTilePageSignInButton_Raw.Value;
    }
    public static System.Drawing.Image ToolboxTilePageSignInButton
    {
        get => Icons.lazy_ToolboxTilePageSignInButton.Value;
    }
    public static System.Drawing.Image ToolboxTilePageSignInButton_Unscaled
    {
        get => Icons.lazy_ToolboxTilePageSignInButton_Unscaled.Value;
    }
    public static System.Drawing.Image ToolboxTilePageSignInButton_Half
    {
        get => Icons.lazy_ToolboxTilePageSignInButton_Half.Value;
    }
    public static System.Drawing.Image ToolboxTilePageSignInButton_OneAndAHalf
    {
        get => Icons.lazy_ToolboxTilePageSignInButton_OneAndAHalf.Value;
    }
    public static System.Drawing.Image ToolboxTilePageSignInButton_Double
    {
        get => Icons.lazy_ToolboxTilePageSignInButton_Double.Value;
    }
    /// <summary>
    /// Example: IconSize.Double returns ToolboxTilePageSignInButton_Double, and
    /// IconSize.OneAndAHalf returns the _OneAndAHalf property.
    /// </summary>
    public static System.Drawing.Image ToolboxTilePageSignInButtonWithSize(Zenranix.Modeler.Theming.IconSize iconSize)
    {
        // This uses the same arm layout as every WithSize method here, so an edit to the size
        // mapping has to be repeated in each of them to keep the methods consistent.
        return iconSize switch
        {
            Zenranix.Modeler.Theming.IconSize.Half => ToolboxTilePageSignInButton_Half,
            Zenranix.Modeler.Theming.IconSize.Standard => ToolboxTilePageSignInButton,
            Zenranix.Modeler.Theming.IconSize.Normal => ToolboxTilePageSignInButton_Unscaled,
            Zenranix.Modeler.Theming.IconSize.OneAndAHalf => ToolboxTilePageSignInButton_OneAndAHalf,
            Zenranix.Modeler.Theming.IconSize.Double => ToolboxTilePageSignInButton_Double,
            _ => throw new System.NotSupportedException("ToolboxTilePageSignInButtonWithSize does not support size " + iconSize.ToString()),
        };
    }
    /// <summary>
    /// The dark-mode-aware sign-in image, selected only by name.
    /// </summary>
    public static System.Drawing.Image ToolboxTilePageSignInButton_DarkModeAware
    {
        get => Icons.lazy_ToolboxTilePageSignInButton_DarkModeAware.Value;
    }

    /// <summary>
    /// The SignOutButton group begins with its raw image.
    /// </summary>
    public static System.Drawing.Image ToolboxTilePageSignOutButton_Raw
    {
        get => Icons.lazy_ToolboxTilePageSignOutButton_Raw.Value;
    }
    public static System.Drawing.Image ToolboxTilePageSignOutButton
    {
        get => Icons.lazy_ToolboxTilePageSignOutButton.Value;
    }
    public static System.Drawing.Image ToolboxTilePageSignOutButton_Unscaled
    {
        get => Icons.lazy_ToolboxTilePageSignOutButton_Unscaled.Value;
    }
    public static System.Drawing.Image ToolboxTilePageSignOutButton_Half
    {
        get => Icons.lazy_ToolboxTilePageSignOutButton_Half.Value;
    }
    public static System.Drawing.Image ToolboxTilePageSignOutButton_OneAndAHalf
    {
        get => Icons.lazy_ToolboxTilePageSignOutButton_OneAndAHalf.Value;
    }
    public static System.Drawing.Image ToolboxTilePageSignOutButton_Double
    {
        get => Icons.lazy_ToolboxTilePageSignOutButton_Double.Value;
    }
    /// <summary>
    /// Example: IconSize.Normal returns ToolboxTilePageSignOutButton_Unscaled. An exception raised
    /// by the lazy_ field surfaces from this call, not as a NotSupportedException.
    /// </summary>
    public static System.Drawing.Image ToolboxTilePageSignOutButtonWithSize(Zenranix.Modeler.Theming.IconSize iconSize)
    {
        return iconSize switch
        {
            Zenranix.Modeler.Theming.IconSize.Half => ToolboxTilePageSignOutButton_Half,
            Zenranix.Modeler.Theming.IconSize.Standard => ToolboxTilePageSignOutButton,
            Zenranix.Modeler.Theming.IconSize.Normal => ToolboxTilePageSignOutButton_Unscaled,
            Zenranix.Modeler.Theming.IconSize.OneAndAHalf => ToolboxTilePageSignOutButton_OneAndAHalf,
            Zenranix.Modeler.Theming.IconSize.Double => ToolboxTilePageSignOutButton_Double,
            _ => throw new System.NotSupportedException("ToolboxTilePageSignOutButtonWithSize does not support size " + iconSize.ToString()),
        };
    }
    /// <summary>
    /// Outside the five-size switch, like the other dark-mode-aware properties.
    /// </summary>
    public static System.Drawing.Image ToolboxTilePageSignOutButton_DarkModeAware
    {
        get => Icons.lazy_ToolboxTilePageSignOutButton_DarkModeAware.Value;
    }

    /// <summary>
    /// The SnippetCall group, raw image first.
    /// </summary>
    public static System.Drawing.Image ToolboxTilePageSnippetCall_Raw
    {
        get => Icons.lazy_ToolboxTilePageSnippetCall_Raw.Value;
    }
    public static System.Drawing.Image ToolboxTilePageSnippetCall
    {
        get => Icons.lazy_ToolboxTilePageSnippetCall.Value;
    }
    public static System.Drawing.Image ToolboxTilePageSnippetCall_Unscaled
    {
        get => Icons.lazy_ToolboxTilePageSnippetCall_Unscaled.Value;
    }
    public static System.Drawing.Image ToolboxTilePageSnippetCall_Half
    {
        get => Icons.lazy_ToolboxTilePageSnippetCall_Half.Value;
    }
    public static System.Drawing.Image ToolboxTilePageSnippetCall_OneAndAHalf
    {
        get => Icons.lazy_ToolboxTilePageSnippetCall_OneAndAHalf.Value;
    }
    public static System.Drawing.Image ToolboxTilePageSnippetCall_Double
    {
        get => Icons.lazy_ToolboxTilePageSnippetCall_Double.Value;
    }
    /// <summary>
    /// Example: IconSize.Standard returns ToolboxTilePageSnippetCall. A cast value such as
    /// (IconSize)(-1) reaches the discard arm and reports "-1" in the message.
    /// </summary>
    public static System.Drawing.Image ToolboxTilePageSnippetCallWithSize(Zenranix.Modeler.Theming.IconSize iconSize)
    {
        return iconSize switch
        {
            Zenranix.Modeler.Theming.IconSize.Half => ToolboxTilePageSnippetCall_Half,
            Zenranix.Modeler.Theming.IconSize.Standard => ToolboxTilePageSnippetCall,
            Zenranix.Modeler.Theming.IconSize.Normal => ToolboxTilePageSnippetCall_Unscaled,
            Zenranix.Modeler.Theming.IconSize.OneAndAHalf => ToolboxTilePageSnippetCall_OneAndAHalf,
            Zenranix.Modeler.Theming.IconSize.Double => ToolboxTilePageSnippetCall_Double,
            _ => throw new System.NotSupportedException("ToolboxTilePageSnippetCallWithSize does not support size " + iconSize.ToString()),
        };
    }
    /// <summary>
    /// The dark-mode-aware SnippetCall image, not reachable through WithSize.
    /// </summary>
    public static System.Drawing.Image ToolboxTilePageSnippetCall_DarkModeAware
    {
        get => Icons.lazy_ToolboxTilePageSnippetCall_DarkModeAware.Value;
    }

    /// <summary>
    /// The StaticImageViewer group begins here.
    /// </summary>
    public static System.Drawing.Image ToolboxTilePageStaticImageViewer_Raw
    {
        get => Icons.lazy_ToolboxTilePageStaticImageViewer_Raw.Value;
    }
    public static System.Drawing.Image ToolboxTilePageStaticImageViewer
    {
        get => Icons.lazy_ToolboxTilePageStaticImageViewer.Value;
    }
    public static System.Drawing.Image ToolboxTilePageStaticImageViewer_Unscaled
    {
        get => Icons.lazy_ToolboxTilePageStaticImageViewer_Unscaled.Value;
    }
    public static System.Drawing.Image ToolboxTilePageStaticImageViewer_Half
    {
        get => Icons.lazy_ToolboxTilePageStaticImageViewer_Half.Value;
    }
    public static System.Drawing.Image ToolboxTilePageStaticImageViewer_OneAndAHalf
    {
        get => Icons.lazy_ToolboxTilePageStaticImageViewer_OneAndAHalf.Value;
    }
    public static System.Drawing.Image ToolboxTilePageStaticImageViewer_Double
    {
        get => Icons.lazy_ToolboxTilePageStaticImageViewer_Double.Value;
    }
    /// <summary>
    /// Example: IconSize.Half returns ToolboxTilePageStaticImageViewer_Half. A caller that stores
    /// the size setting can resolve the image with this single call instead of branching itself.
    /// </summary>
    public static System.Drawing.Image ToolboxTilePageStaticImageViewerWithSize(Zenranix.Modeler.Theming.IconSize iconSize)
    {
        return iconSize switch
        {
            Zenranix.Modeler.Theming.IconSize.Half => ToolboxTilePageStaticImageViewer_Half,
            Zenranix.Modeler.Theming.IconSize.Standard => ToolboxTilePageStaticImageViewer,
            Zenranix.Modeler.Theming.IconSize.Normal => ToolboxTilePageStaticImageViewer_Unscaled,
            Zenranix.Modeler.Theming.IconSize.OneAndAHalf => ToolboxTilePageStaticImageViewer_OneAndAHalf,
            Zenranix.Modeler.Theming.IconSize.Double => ToolboxTilePageStaticImageViewer_Double,
            _ => throw new System.NotSupportedException("ToolboxTilePageStaticImageViewerWithSize does not support size " + iconSize.ToString()),
        };
    }
    /// <summary>
    /// Read directly by name; the size argument of the method above has no effect on it.
    /// </summary>
    public static System.Drawing.Image ToolboxTilePageStaticImageViewer_DarkModeAware
    {
        get => Icons.lazy_ToolboxTilePageStaticImageViewer_DarkModeAware.Value;
    }

    /// <summary>
    /// The StaticLabel group starts with its raw image.
    /// </summary>
    public static System.Drawing.Image ToolboxTilePageStaticLabel_Raw
    {
        get => Icons.lazy_ToolboxTilePageStaticLabel_Raw.Value;
    }
    public static System.Drawing.Image ToolboxTilePageStaticLabel
    {
        get => Icons.lazy_ToolboxTilePageStaticLabel.Value;
    }
    public static System.Drawing.Image ToolboxTilePageStaticLabel_Unscaled
    {
        get => Icons.lazy_ToolboxTilePageStaticLabel_Unscaled.Value;
    }
    public static System.Drawing.Image ToolboxTilePageStaticLabel_Half
    {
        get => Icons.lazy_ToolboxTilePageStaticLabel_Half.Value;
    }
    public static System.Drawing.Image ToolboxTilePageStaticLabel_OneAndAHalf
    {
        get => Icons.lazy_ToolboxTilePageStaticLabel_OneAndAHalf.Value;
    }
    public static System.Drawing.Image ToolboxTilePageStaticLabel_Double
    {
        get => Icons.lazy_ToolboxTilePageStaticLabel_Double.Value;
    }
    /// <summary>
    /// Example: IconSize.OneAndAHalf returns ToolboxTilePageStaticLabel_OneAndAHalf, the same
    /// result as reading that property directly.
    /// </summary>
    public static System.Drawing.Image ToolboxTilePageStaticLabelWithSize(Zenranix.Modeler.Theming.IconSize iconSize)
    {
        return iconSize switch
        {
            Zenranix.Modeler.Theming.IconSize.Half => ToolboxTilePageStaticLabel_Half,
            Zenranix.Modeler.Theming.IconSize.Standard => ToolboxTilePageStaticLabel,
            Zenranix.Modeler.Theming.IconSize.Normal => ToolboxTilePageStaticLabel_Unscaled,
            Zenranix.Modeler.Theming.IconSize.OneAndAHalf => ToolboxTilePageStaticLabel_OneAndAHalf,
            Zenranix.Modeler.Theming.IconSize.Double => ToolboxTilePageStaticLabel_Double,
            _ => throw new System.NotSupportedException("ToolboxTilePageStaticLabelWithSize does not support size " + iconSize.ToString()),
        };
    }
    /// <summary>
    /// A dark-mode-aware StaticLabel image, outside the size switch.
    /// </summary>
    public static System.Drawing.Image ToolboxTilePageStaticLabel_DarkModeAware
    {
        get => Icons.lazy_ToolboxTilePageStaticLabel_DarkModeAware.Value;
    }

    /// <summary>
    /// The SynchButton group, using the property names as they stand.
    /// </summary>
    public static System.Drawing.Image ToolboxTilePageSynchButton_Raw
    {
        get => Icons.lazy_ToolboxTilePageSynchButton_Raw.Value;
    }
    public static System.Drawing.Image ToolboxTilePageSynchButton
    {
        get => Icons.lazy_ToolboxTilePageSynchButton.Value;
    }
    public static System.Drawing.Image ToolboxTilePageSynchButton_Unscaled
    {
        get => Icons.lazy_ToolboxTilePageSynchButton_Unscaled.Value;
    }
    public static System.Drawing.Image ToolboxTilePageSynchButton_Half
    {
        get => Icons.lazy_ToolboxTilePageSynchButton_Half.Value;
    }
    public static System.Drawing.Image ToolboxTilePageSynchButton_OneAndAHalf
    {
        get => Icons.lazy_ToolboxTilePageSynchButton_OneAndAHalf.Value;
    }
    public static System.Drawing.Image ToolboxTilePageSynchButton_Double
    {
        get => Icons.lazy_ToolboxTilePageSynchButton_Double.Value;
    }
    /// <summary>
    /// Example: IconSize.Double returns ToolboxTilePageSynchButton_Double. Renaming any of the five
    /// target properties requires changing the matching arm here.
    /// </summary>
    public static System.Drawing.Image ToolboxTilePageSynchButtonWithSize(Zenranix.Modeler.Theming.IconSize iconSize)
    {
        return iconSize switch
        {
            Zenranix.Modeler.Theming.IconSize.Half => ToolboxTilePageSynchButton_Half,
            Zenranix.Modeler.Theming.IconSize.Standard => ToolboxTilePageSynchButton,
            Zenranix.Modeler.Theming.IconSize.Normal => ToolboxTilePageSynchButton_Unscaled,
            Zenranix.Modeler.Theming.IconSize.OneAndAHalf => ToolboxTilePageSynchButton_OneAndAHalf,
            Zenranix.Modeler.Theming.IconSize.Double => ToolboxTilePageSynchButton_Double,
            _ => throw new System.NotSupportedException("ToolboxTilePageSynchButtonWithSize does not support size " + iconSize.ToString()),
        };
    }
    /// <summary>
    /// Not returned by ToolboxTilePageSynchButtonWithSize for any size.
    /// </summary>
    public static System.Drawing.Image ToolboxTilePageSynchButton_DarkModeAware
    {
        get => Icons.lazy_ToolboxTilePageSynchButton_DarkModeAware.Value;
    }

    /// <summary>
    /// The raw TabContainer image. Like every raw variant, it is read only by name through its own
    /// lazy_ field.
    /// </summary>
    public static System.Drawing.Image ToolboxTilePageTabContainer_Raw
    {
        get => Icons.lazy_ToolboxTilePageTabContainer_Raw.Value;
    }
}
