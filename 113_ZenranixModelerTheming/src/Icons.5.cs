/*
 * Exposes a run of icons, Eye through Function, as static Image properties on the partial Icons
 * class. Most icons come in a _Raw image, an unsuffixed image used for IconSize.Normal, and
 * _Unscaled, _Half, _OneAndAHalf, _Double and _DarkModeAware variants. Every property only returns
 * the Value of its matching lazy_ field, so the properties keep no state of their own and any
 * image creation sits behind those fields. Each icon's WithSize method turns an IconSize into one
 * of the five size variants by calling those properties, and throws NotSupportedException for any
 * other value. The _Raw and _DarkModeAware images are reached only by reading their properties
 * directly.
 */
using System.Drawing;
using System;
using Zenranix.Modeler.Theming.Internal.ThemedImages;

namespace Zenranix.Modeler.Theming;

public partial class Icons
{
    /// <summary>
    /// The unsuffixed property is the Normal-size image and goes straight to its lazy_ field's
    /// Value on every read; it is also what EyeWithSize returns for IconSize.Normal, so the two
    /// always give the same result.
    /// </summary>
    public static Image Eye => lazy_Eye.Value;
    /// <summary>
    /// _Unscaled is a separate variant with its own field, not an alias of the unsuffixed image, so
    /// IconSize.Unscaled and IconSize.Normal can yield different images.
    /// </summary>
    public static Image Eye_Unscaled => lazy_Eye_Unscaled.Value;
    public static Image Eye_Half => lazy_Eye_Half.Value;
    public static Image Eye_OneAndAHalf => lazy_Eye_OneAndAHalf.Value;
    public static Image Eye_Double => lazy_Eye_Double.Value;

    /// <summary>
    /// Picks one of Eye's five size variants through the properties above rather than the lazy_
    /// fields, so it returns exactly what a direct property read would. For example,
    /// EyeWithSize(IconSize.Double) matches the Double arm and returns Eye_Double, while
    /// IconSize.Normal returns Eye, not Eye_Unscaled. The arms compare distinct constants, so their
    /// order does not change the result. Any value outside the five listed, such as an integer cast
    /// to IconSize, reaches the discard arm and throws NotSupportedException whose message names
    /// EyeWithSize and the value.
    /// </summary>
    public static Image EyeWithSize(IconSize iconSize) =>
        iconSize switch
        {
            IconSize.Half => Eye_Half,
            IconSize.Normal => Eye,
            IconSize.Unscaled => Eye_Unscaled,
            IconSize.OneAndAHalf => Eye_OneAndAHalf,
            IconSize.Double => Eye_Double,
            _ => throw new NotSupportedException($"EyeWithSize does not support size {iconSize}")
        };

    /// <summary>
    /// No WithSize arm returns the _DarkModeAware variant, so callers that want it must read this
    /// property by name.
    /// </summary>
    public static Image Eye_DarkModeAware => lazy_Eye_DarkModeAware.Value;
    /// <summary>
    /// The _Raw variant has its own field and, like _DarkModeAware, is never returned by
    /// FallbackImage_100WithSize.
    /// </summary>
    public static Image FallbackImage_100_Raw => lazy_FallbackImage_100_Raw.Value;
    public static Image FallbackImage_100 => lazy_FallbackImage_100.Value;
    public static Image FallbackImage_100_Unscaled => lazy_FallbackImage_100_Unscaled.Value;
    public static Image FallbackImage_100_Half => lazy_FallbackImage_100_Half.Value;
    public static Image FallbackImage_100_OneAndAHalf => lazy_FallbackImage_100_OneAndAHalf.Value;
    public static Image FallbackImage_100_Double => lazy_FallbackImage_100_Double.Value;

    /// <summary>
    /// Same mapping as EyeWithSize but over the FallbackImage_100 properties; for example
    /// IconSize.Half yields FallbackImage_100_Half, and an unlisted value throws
    /// NotSupportedException naming FallbackImage_100WithSize.
    /// </summary>
    public static Image FallbackImage_100WithSize(IconSize iconSize) =>
        iconSize switch
        {
            IconSize.Half => FallbackImage_100_Half,
            IconSize.Normal => FallbackImage_100,
            IconSize.Unscaled => FallbackImage_100_Unscaled,
            IconSize.OneAndAHalf => FallbackImage_100_OneAndAHalf,
            IconSize.Double => FallbackImage_100_Double,
            _ => throw new NotSupportedException($"FallbackImage_100WithSize does not support size {iconSize}")
        };

    public static Image FallbackImage_100_DarkModeAware => lazy_FallbackImage_100_DarkModeAware.Value;
    /// <summary>
    /// FallbackImage is a separate group from FallbackImage_100 above, with its own lazy_ fields,
    /// so neither WithSize method returns the other group's images.
    /// </summary>
    public static Image FallbackImage_Raw => lazy_FallbackImage_Raw.Value;
    public static Image FallbackImage => lazy_FallbackImage.Value;
    public static Image FallbackImage_Unscaled => lazy_FallbackImage_Unscaled.Value;
    public static Image FallbackImage_Half => lazy_FallbackImage_Half.Value;
    public static Image FallbackImage_OneAndAHalf => lazy_FallbackImage_OneAndAHalf.Value;
    public static Image FallbackImage_Double => lazy_FallbackImage_Double.Value;

    /// <summary>
    /// Resolves only within the FallbackImage group; for example IconSize.OneAndAHalf gives
    /// FallbackImage_OneAndAHalf, never FallbackImage_100_OneAndAHalf.
    /// </summary>
    public static Image FallbackImageWithSize(IconSize iconSize) =>
        iconSize switch
        {
            IconSize.Half => FallbackImage_Half,
            IconSize.Normal => FallbackImage,
            IconSize.Unscaled => FallbackImage_Unscaled,
            IconSize.OneAndAHalf => FallbackImage_OneAndAHalf,
            IconSize.Double => FallbackImage_Double,
            _ => throw new NotSupportedException($"FallbackImageWithSize does not support size {iconSize}")
        };

    public static Image FallbackImage_DarkModeAware => lazy_FallbackImage_DarkModeAware.Value;
    /// <summary>
    /// Feedback follows the same seven-variant pattern: each property forwards to the Value of the
    /// lazy_ field with the same suffix.
    /// </summary>
    public static Image Feedback_Raw => lazy_Feedback_Raw.Value;
    public static Image Feedback => lazy_Feedback.Value;
    public static Image Feedback_Unscaled => lazy_Feedback_Unscaled.Value;
    public static Image Feedback_Half => lazy_Feedback_Half.Value;
    public static Image Feedback_OneAndAHalf => lazy_Feedback_OneAndAHalf.Value;
    public static Image Feedback_Double => lazy_Feedback_Double.Value;

    /// <summary>
    /// IconSize.Unscaled maps to Feedback_Unscaled and IconSize.Normal to the unsuffixed Feedback;
    /// any other value throws NotSupportedException naming FeedbackWithSize.
    /// </summary>
    public static Image FeedbackWithSize(IconSize iconSize) =>
        iconSize switch
        {
            IconSize.Half => Feedback_Half,
            IconSize.Normal => Feedback,
            IconSize.Unscaled => Feedback_Unscaled,
            IconSize.OneAndAHalf => Feedback_OneAndAHalf,
            IconSize.Double => Feedback_Double,
            _ => throw new NotSupportedException($"FeedbackWithSize does not support size {iconSize}")
        };

    public static Image Feedback_DarkModeAware => lazy_Feedback_DarkModeAware.Value;
    /// <summary>
    /// FeedbackNote and FeedbackNoteActive below are separate groups, each with its own fields, so
    /// choosing between them is up to the caller.
    /// </summary>
    public static Image FeedbackNote_Raw => lazy_FeedbackNote_Raw.Value;
    public static Image FeedbackNote => lazy_FeedbackNote.Value;
    public static Image FeedbackNote_Unscaled => lazy_FeedbackNote_Unscaled.Value;
    public static Image FeedbackNote_Half => lazy_FeedbackNote_Half.Value;
    public static Image FeedbackNote_OneAndAHalf => lazy_FeedbackNote_OneAndAHalf.Value;
    public static Image FeedbackNote_Double => lazy_FeedbackNote_Double.Value;

    /// <summary>
    /// Looks up only FeedbackNote variants; for example IconSize.Double returns FeedbackNote_Double
    /// and never touches the FeedbackNoteActive properties.
    /// </summary>
    public static Image FeedbackNoteWithSize(IconSize iconSize) =>
        iconSize switch
        {
            IconSize.Half => FeedbackNote_Half,
            IconSize.Normal => FeedbackNote,
            IconSize.Unscaled => FeedbackNote_Unscaled,
            IconSize.OneAndAHalf => FeedbackNote_OneAndAHalf,
            IconSize.Double => FeedbackNote_Double,
            _ => throw new NotSupportedException($"FeedbackNoteWithSize does not support size {iconSize}")
        };

    public static Image FeedbackNote_DarkModeAware => lazy_FeedbackNote_DarkModeAware.Value;
    public static Image FeedbackNoteActive_Raw => lazy_FeedbackNoteActive_Raw.Value;
    public static Image FeedbackNoteActive => lazy_FeedbackNoteActive.Value;
    public static Image FeedbackNoteActive_Unscaled => lazy_FeedbackNoteActive_Unscaled.Value;
    public static Image FeedbackNoteActive_Half => lazy_FeedbackNoteActive_Half.Value;
    public static Image FeedbackNoteActive_OneAndAHalf => lazy_FeedbackNoteActive_OneAndAHalf.Value;
    public static Image FeedbackNoteActive_Double => lazy_FeedbackNoteActive_Double.Value;

    /// <summary>
    /// Mirrors FeedbackNoteWithSize for the Active set; the exception text names
    /// FeedbackNoteActiveWithSize, so a failure shows which group was asked for the size.
    /// </summary>
    public static Image FeedbackNoteActiveWithSize(IconSize iconSize) =>
        iconSize switch
        {
            IconSize.Half => FeedbackNoteActive_Half,
            IconSize.Normal => FeedbackNoteActive,
            IconSize.Unscaled => FeedbackNoteActive_Unscaled,
            IconSize.OneAndAHalf => FeedbackNoteActive_OneAndAHalf,
            IconSize.Double => FeedbackNoteActive_Double,
            _ => throw new NotSupportedException($"FeedbackNoteActiveWithSize does not support size {iconSize}")
        };

    public static Image FeedbackNoteActive_DarkModeAware => lazy_FeedbackNoteActive_DarkModeAware.Value;
    /// <summary>
    /// Fetch has the usual _Raw, Normal, four other size variants and _DarkModeAware, each
    /// forwarding to its own lazy_ field.
    /// </summary>
    public static Image Fetch_Raw => lazy_Fetch_Raw.Value;
    public static Image Fetch => lazy_Fetch.Value;
    public static Image Fetch_Unscaled => lazy_Fetch_Unscaled.Value;
    public static Image Fetch_Half => lazy_Fetch_Half.Value;
    public static Image Fetch_OneAndAHalf => lazy_Fetch_OneAndAHalf.Value;
    public static Image Fetch_Double => lazy_Fetch_Double.Value;

    /// <summary>
    /// For example FetchWithSize(IconSize.Half) returns Fetch_Half; an unlisted IconSize throws
    /// NotSupportedException instead of falling back to the Normal image.
    /// </summary>
    public static Image FetchWithSize(IconSize iconSize) =>
        iconSize switch
        {
            IconSize.Half => Fetch_Half,
            IconSize.Normal => Fetch,
            IconSize.Unscaled => Fetch_Unscaled,
            IconSize.OneAndAHalf => Fetch_OneAndAHalf,
            IconSize.Double => Fetch_Double,
            _ => throw new NotSupportedException($"FetchWithSize does not support size {iconSize}")
        };

    public static Image Fetch_DarkModeAware => lazy_Fetch_DarkModeAware.Value;
    public static Image FileManager_Raw => lazy_FileManager_Raw.Value;
    public static Image FileManager => lazy_FileManager.Value;
    public static Image FileManager_Unscaled => lazy_FileManager_Unscaled.Value;
    public static Image FileManager_Half => lazy_FileManager_Half.Value;
    public static Image FileManager_OneAndAHalf => lazy_FileManager_OneAndAHalf.Value;
    public static Image FileManager_Double => lazy_FileManager_Double.Value;

    /// <summary>
    /// Each arm reads a FileManager property, so the returned image is whatever that property's
    /// lazy_ field yields; a value outside the five arms throws.
    /// </summary>
    public static Image FileManagerWithSize(IconSize iconSize) =>
        iconSize switch
        {
            IconSize.Half => FileManager_Half,
            IconSize.Normal => FileManager,
            IconSize.Unscaled => FileManager_Unscaled,
            IconSize.OneAndAHalf => FileManager_OneAndAHalf,
            IconSize.Double => FileManager_Double,
            _ => throw new NotSupportedException($"FileManagerWithSize does not support size {iconSize}")
        };

    public static Image FileManager_DarkModeAware => lazy_FileManager_DarkModeAware.Value;
    public static Image FilePreview_Raw => lazy_FilePreview_Raw.Value;
    public static Image FilePreview => lazy_FilePreview.Value;
    public static Image FilePreview_Unscaled => lazy_FilePreview_Unscaled.Value;
    public static Image FilePreview_Half => lazy_FilePreview_Half.Value;
    public static Image FilePreview_OneAndAHalf => lazy_FilePreview_OneAndAHalf.Value;
    public static Image FilePreview_Double => lazy_FilePreview_Double.Value;

    /// <summary>
    /// IconSize.OneAndAHalf maps to FilePreview_OneAndAHalf; the other arms follow the same pattern
    /// as every WithSize method here.
    /// </summary>
    public static Image FilePreviewWithSize(IconSize iconSize) =>
        iconSize switch
        {
            IconSize.Half => FilePreview_Half,
            IconSize.Normal => FilePreview,
            IconSize.Unscaled => FilePreview_Unscaled,
            IconSize.OneAndAHalf => FilePreview_OneAndAHalf,
            IconSize.Double => FilePreview_Double,
            _ => throw new NotSupportedException($"FilePreviewWithSize does not support size {iconSize}")
        };

    public static Image FilePreview_DarkModeAware => lazy_FilePreview_DarkModeAware.Value;
    public static Image FileUpload_Raw => lazy_FileUpload_Raw.Value;
    public static Image FileUpload => lazy_FileUpload.Value;
    public static Image FileUpload_Unscaled => lazy_FileUpload_Unscaled.Value;
    public static Image FileUpload_Half => lazy_FileUpload_Half.Value;
    public static Image FileUpload_OneAndAHalf => lazy_FileUpload_OneAndAHalf.Value;
    public static Image FileUpload_Double => lazy_FileUpload_Double.Value;

    /// <summary>
    /// Resolves FileUpload variants; the _Raw and _DarkModeAware images stay reachable only through
    /// their own properties.
    /// </summary>
    public static Image FileUploadWithSize(IconSize iconSize) =>
        iconSize switch
        {
            IconSize.Half => FileUpload_Half,
            IconSize.Normal => FileUpload,
            IconSize.Unscaled => FileUpload_Unscaled,
            IconSize.OneAndAHalf => FileUpload_OneAndAHalf,
            IconSize.Double => FileUpload_Double,
            _ => throw new NotSupportedException($"FileUploadWithSize does not support size {iconSize}")
        };

    public static Image FileUpload_DarkModeAware => lazy_FileUpload_DarkModeAware.Value;
    public static Image Filter_Raw => lazy_Filter_Raw.Value;
    public static Image Filter => lazy_Filter.Value;
    public static Image Filter_Unscaled => lazy_Filter_Unscaled.Value;
    public static Image Filter_Half => lazy_Filter_Half.Value;
    public static Image Filter_OneAndAHalf => lazy_Filter_OneAndAHalf.Value;
    public static Image Filter_Double => lazy_Filter_Double.Value;

    /// <summary>
    /// For example FilterWithSize(IconSize.Normal) returns Filter, the same image as reading Filter
    /// directly.
    /// </summary>
    public static Image FilterWithSize(IconSize iconSize) =>
        iconSize switch
        {
            IconSize.Half => Filter_Half,
            IconSize.Normal => Filter,
            IconSize.Unscaled => Filter_Unscaled,
            IconSize.OneAndAHalf => Filter_OneAndAHalf,
            IconSize.Double => Filter_Double,
            _ => throw new NotSupportedException($"FilterWithSize does not support size {iconSize}")
        };

    public static Image Filter_DarkModeAware => lazy_Filter_DarkModeAware.Value;
    /// <summary>
    /// Find and FindTab below are distinct groups; FindWithSize never returns a FindTab image.
    /// </summary>
    public static Image Find_Raw => lazy_Find_Raw.Value;
    public static Image Find => lazy_Find.Value;
    public static Image Find_Unscaled => lazy_Find_Unscaled.Value;
    public static Image Find_Half => lazy_Find_Half.Value;
    public static Image Find_OneAndAHalf => lazy_Find_OneAndAHalf.Value;
    public static Image Find_Double => lazy_Find_Double.Value;

    public static Image FindWithSize(IconSize iconSize) =>
        iconSize switch
        {
            IconSize.Half => Find_Half,
            IconSize.Normal => Find,
            IconSize.Unscaled => Find_Unscaled,
            IconSize.OneAndAHalf => Find_OneAndAHalf,
            IconSize.Double => Find_Double,
            _ => throw new NotSupportedException($"FindWithSize does not support size {iconSize}")
        };

    public static Image Find_DarkModeAware => lazy_Find_DarkModeAware.Value;
    public static Image FindTab_Raw => lazy_FindTab_Raw.Value;
    public static Image FindTab => lazy_FindTab.Value;
    public static Image FindTab_Unscaled => lazy_FindTab_Unscaled.Value;
    public static Image FindTab_Half => lazy_FindTab_Half.Value;
    public static Image FindTab_OneAndAHalf => lazy_FindTab_OneAndAHalf.Value;
    public static Image FindTab_Double => lazy_FindTab_Double.Value;

    /// <summary>
    /// Maps to the FindTab properties only; an unlisted IconSize throws NotSupportedException
    /// naming FindTabWithSize.
    /// </summary>
    public static Image FindTabWithSize(IconSize iconSize) =>
        iconSize switch
        {
            IconSize.Half => FindTab_Half,
            IconSize.Normal => FindTab,
            IconSize.Unscaled => FindTab_Unscaled,
            IconSize.OneAndAHalf => FindTab_OneAndAHalf,
            IconSize.Double => FindTab_Double,
            _ => throw new NotSupportedException($"FindTabWithSize does not support size {iconSize}")
        };

    public static Image FindTab_DarkModeAware => lazy_FindTab_DarkModeAware.Value;
    public static Image Finish_Raw => lazy_Finish_Raw.Value;
    public static Image Finish => lazy_Finish.Value;
    public static Image Finish_Unscaled => lazy_Finish_Unscaled.Value;
    public static Image Finish_Half => lazy_Finish_Half.Value;
    public static Image Finish_OneAndAHalf => lazy_Finish_OneAndAHalf.Value;
    public static Image Finish_Double => lazy_Finish_Double.Value;

    /// <summary>
    /// Finish variants are picked by size the same way; IconSize.Unscaled returns Finish_Unscaled
    /// rather than the Normal Finish image.
    /// </summary>
    public static Image FinishWithSize(IconSize iconSize) =>
        iconSize switch
        {
            IconSize.Half => Finish_Half,
            IconSize.Normal => Finish,
            IconSize.Unscaled => Finish_Unscaled,
            IconSize.OneAndAHalf => Finish_OneAndAHalf,
            IconSize.Double => Finish_Double,
            _ => throw new NotSupportedException($"FinishWithSize does not support size {iconSize}")
        };

    public static Image Finish_DarkModeAware => lazy_Finish_DarkModeAware.Value;
    public static Image Folder_Raw => lazy_Folder_Raw.Value;
    public static Image Folder => lazy_Folder.Value;
    public static Image Folder_Unscaled => lazy_Folder_Unscaled.Value;
    public static Image Folder_Half => lazy_Folder_Half.Value;
    public static Image Folder_OneAndAHalf => lazy_Folder_OneAndAHalf.Value;
    public static Image Folder_Double => lazy_Folder_Double.Value;

    /// <summary>
    /// Folder and FolderExplore are separate groups, and this method reads only the Folder
    /// properties.
    /// </summary>
    public static Image FolderWithSize(IconSize iconSize) =>
        iconSize switch
        {
            IconSize.Half => Folder_Half,
            IconSize.Normal => Folder,
            IconSize.Unscaled => Folder_Unscaled,
            IconSize.OneAndAHalf => Folder_OneAndAHalf,
            IconSize.Double => Folder_Double,
            _ => throw new NotSupportedException($"FolderWithSize does not support size {iconSize}")
        };

    public static Image Folder_DarkModeAware => lazy_Folder_DarkModeAware.Value;
    public static Image FolderExplore_Raw => lazy_FolderExplore_Raw.Value;
    public static Image FolderExplore => lazy_FolderExplore.Value;
    public static Image FolderExplore_Unscaled => lazy_FolderExplore_Unscaled.Value;
    public static Image FolderExplore_Half => lazy_FolderExplore_Half.Value;
    public static Image FolderExplore_OneAndAHalf => lazy_FolderExplore_OneAndAHalf.Value;
    public static Image FolderExplore_Double => lazy_FolderExplore_Double.Value;

    /// <summary>
    /// For example IconSize.Double yields FolderExplore_Double; any size without an arm throws
    /// instead of returning null.
    /// </summary>
    public static Image FolderExploreWithSize(IconSize iconSize) =>
        iconSize switch
        {
            IconSize.Half => FolderExplore_Half,
            IconSize.Normal => FolderExplore,
            IconSize.Unscaled => FolderExplore_Unscaled,
            IconSize.OneAndAHalf => FolderExplore_OneAndAHalf,
            IconSize.Double => FolderExplore_Double,
            _ => throw new NotSupportedException($"FolderExploreWithSize does not support size {iconSize}")
        };

    public static Image FolderExplore_DarkModeAware => lazy_FolderExplore_DarkModeAware.Value;
    public static Image Footer_Raw => lazy_Footer_Raw.Value;
    public static Image Footer => lazy_Footer.Value;
    public static Image Footer_Unscaled => lazy_Footer_Unscaled.Value;
    public static Image Footer_Half => lazy_Footer_Half.Value;
    public static Image Footer_OneAndAHalf => lazy_Footer_OneAndAHalf.Value;
    public static Image Footer_Double => lazy_Footer_Double.Value;

    /// <summary>
    /// Footer's size lookup has the same five arms and the same discard arm that throws.
    /// </summary>
    public static Image FooterWithSize(IconSize iconSize) =>
        iconSize switch
        {
            IconSize.Half => Footer_Half,
            IconSize.Normal => Footer,
            IconSize.Unscaled => Footer_Unscaled,
            IconSize.OneAndAHalf => Footer_OneAndAHalf,
            IconSize.Double => Footer_Double,
            _ => throw new NotSupportedException($"FooterWithSize does not support size {iconSize}")
        };

    public static Image Footer_DarkModeAware => lazy_Footer_DarkModeAware.Value;
    /// <summary>
    /// Form, FormGenerate, FormMobile and FormsDropdown are four separate groups, each with its own
    /// set of lazy_ fields.
    /// </summary>
    public static Image Form_Raw => lazy_Form_Raw.Value;
    public static Image Form => lazy_Form.Value;
    public static Image Form_Unscaled => lazy_Form_Unscaled.Value;
    public static Image Form_Half => lazy_Form_Half.Value;
    public static Image Form_OneAndAHalf => lazy_Form_OneAndAHalf.Value;
    public static Image Form_Double => lazy_Form_Double.Value;

    /// <summary>
    /// Reads only the Form properties; for example IconSize.Half gives Form_Half, not
    /// FormGenerate_Half or FormMobile_Half.
    /// </summary>
    public static Image FormWithSize(IconSize iconSize) =>
        iconSize switch
        {
            IconSize.Half => Form_Half,
            IconSize.Normal => Form,
            IconSize.Unscaled => Form_Unscaled,
            IconSize.OneAndAHalf => Form_OneAndAHalf,
            IconSize.Double => Form_Double,
            _ => throw new NotSupportedException($"FormWithSize does not support size {iconSize}")
        };

    public static Image Form_DarkModeAware => lazy_Form_DarkModeAware.Value;
    public static Image FormGenerate_Raw => lazy_FormGenerate_Raw.Value;
    public static Image FormGenerate => lazy_FormGenerate.Value;
    public static Image FormGenerate_Unscaled => lazy_FormGenerate_Unscaled.Value;
    public static Image FormGenerate_Half => lazy_FormGenerate_Half.Value;
    public static Image FormGenerate_OneAndAHalf => lazy_FormGenerate_OneAndAHalf.Value;
    public static Image FormGenerate_Double => lazy_FormGenerate_Double.Value;

    /// <summary>
    /// FormGenerate lookup follows the same mapping; the error message names FormGenerateWithSize
    /// and the rejected value.
    /// </summary>
    public static Image FormGenerateWithSize(IconSize iconSize) =>
        iconSize switch
        {
            IconSize.Half => FormGenerate_Half,
            IconSize.Normal => FormGenerate,
            IconSize.Unscaled => FormGenerate_Unscaled,
            IconSize.OneAndAHalf => FormGenerate_OneAndAHalf,
            IconSize.Double => FormGenerate_Double,
            _ => throw new NotSupportedException($"FormGenerateWithSize does not support size {iconSize}")
        };

    public static Image FormGenerate_DarkModeAware => lazy_FormGenerate_DarkModeAware.Value;
    public static Image FormMobile_Raw => lazy_FormMobile_Raw.Value;
    public static Image FormMobile => lazy_FormMobile.Value;
    public static Image FormMobile_Unscaled => lazy_FormMobile_Unscaled.Value;
    public static Image FormMobile_Half => lazy_FormMobile_Half.Value;
    public static Image FormMobile_OneAndAHalf => lazy_FormMobile_OneAndAHalf.Value;
    public static Image FormMobile_Double => lazy_FormMobile_Double.Value;

    /// <summary>
    /// IconSize.OneAndAHalf maps to FormMobile_OneAndAHalf; other values outside the five arms
    /// throw NotSupportedException.
    /// </summary>
    public static Image FormMobileWithSize(IconSize iconSize) =>
        iconSize switch
        {
            IconSize.Half => FormMobile_Half,
            IconSize.Normal => FormMobile,
            IconSize.Unscaled => FormMobile_Unscaled,
            IconSize.OneAndAHalf => FormMobile_OneAndAHalf,
            IconSize.Double => FormMobile_Double,
            _ => throw new NotSupportedException($"FormMobileWithSize does not support size {iconSize}")
        };

    public static Image FormMobile_DarkModeAware => lazy_FormMobile_DarkModeAware.Value;
    public static Image FormsDropdown_Raw => lazy_FormsDropdown_Raw.Value;
    public static Image FormsDropdown => lazy_FormsDropdown.Value;
    public static Image FormsDropdown_Unscaled => lazy_FormsDropdown_Unscaled.Value;
    public static Image FormsDropdown_Half => lazy_FormsDropdown_Half.Value;
    public static Image FormsDropdown_OneAndAHalf => lazy_FormsDropdown_OneAndAHalf.Value;
    public static Image FormsDropdown_Double => lazy_FormsDropdown_Double.Value;

    /// <summary>
    /// Resolves FormsDropdown variants through their properties, so it shares each property's lazy_
    /// field and returns the same image a direct read would.
    /// </summary>
    public static Image FormsDropdownWithSize(IconSize iconSize) =>
        iconSize switch
        {
            IconSize.Half => FormsDropdown_Half,
            IconSize.Normal => FormsDropdown,
            IconSize.Unscaled => FormsDropdown_Unscaled,
            IconSize.OneAndAHalf => FormsDropdown_OneAndAHalf,
            IconSize.Double => FormsDropdown_Double,
            _ => throw new NotSupportedException($"FormsDropdownWithSize does not support size {iconSize}")
        };

    public static Image FormsDropdown_DarkModeAware => lazy_FormsDropdown_DarkModeAware.Value;
    public static Image ForwardArrowWhite_Raw => lazy_ForwardArrowWhite_Raw.Value;
    /// <summary>
    /// ForwardArrowWhite is the Normal image of its group; the _DarkModeAware variant is a separate
    /// property with its own field.
    /// </summary>
    public static Image ForwardArrowWhite => lazy_ForwardArrowWhite.Value;
    public static Image ForwardArrowWhite_Unscaled => lazy_ForwardArrowWhite_Unscaled.Value;
    public static Image ForwardArrowWhite_Half => lazy_ForwardArrowWhite_Half.Value;
    public static Image ForwardArrowWhite_OneAndAHalf => lazy_ForwardArrowWhite_OneAndAHalf.Value;
    public static Image ForwardArrowWhite_Double => lazy_ForwardArrowWhite_Double.Value;

    /// <summary>
    /// For example IconSize.Double returns ForwardArrowWhite_Double; the _DarkModeAware image is
    /// never chosen by size.
    /// </summary>
    public static Image ForwardArrowWhiteWithSize(IconSize iconSize) =>
        iconSize switch
        {
            IconSize.Half => ForwardArrowWhite_Half,
            IconSize.Normal => ForwardArrowWhite,
            IconSize.Unscaled => ForwardArrowWhite_Unscaled,
            IconSize.OneAndAHalf => ForwardArrowWhite_OneAndAHalf,
            IconSize.Double => ForwardArrowWhite_Double,
            _ => throw new NotSupportedException($"ForwardArrowWhiteWithSize does not support size {iconSize}")
        };

    public static Image ForwardArrowWhite_DarkModeAware => lazy_ForwardArrowWhite_DarkModeAware.Value;
    /// <summary>
    /// The Function group's properties forward to their lazy_ fields just as the earlier groups do,
    /// _Raw first and then the size variants.
    /// </summary>
    public static Image Function_Raw => lazy_Function_Raw.Value;
    public static Image Function => lazy_Function.Value;
    public static Image Function_Unscaled => lazy_Function_Unscaled.Value;
    public static Image Function_Half => lazy_Function_Half.Value;
    public static Image Function_OneAndAHalf => lazy_Function_OneAndAHalf.Value;
}
