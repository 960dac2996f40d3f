namespace Zenranix.StudioPro.ExtensionsAPI.UI.Services;

/// <summary>
/// Provides access to the Studio Pro message box service. This service can be used to show messages and ask questions to the user.
/// </summary>
public interface IMessageBoxService
{
    /// <summary>
    /// Shows an error message box with the given message and optional details.
    /// </summary>
    /// <param name="message">The message to show.</param>
    /// <param name="details">Additional details about the message.</param>
    /// <param name="linkText">The text of a link to show in the details.</param>
    /// <param name="linkUri">The uri to open when the details link text is clicked.</param>
    void ShowError(string message, string? details = null, string? linkText = null, Uri? linkUri = null);

    /// <summary>
    /// Shows an information message box with the given message and optional details.
    /// </summary>
    /// <param name="message">The message to show.</param>
    /// <param name="details">Additional details about the message.</param>
    /// <param name="linkText">The text of a link to show in the details.</param>
    /// <param name="linkUri">The uri to open when the details link text is clicked.</param>
    void ShowInformation(string message, string? details = null, string? linkText = null, Uri? linkUri = null);

    /// <summary>
    /// Shows an warning message box with the given message and optional details.
    /// </summary>
    /// <param name="message">The message to show.</param>
    /// <param name="details">Additional details about the message.</param>
    /// <param name="linkText">The text of a link to show in the details.</param>
    /// <param name="linkUri">The uri to open when the details link text is clicked.</param>
    void ShowWarning(string message, string? details = null, string? linkText = null, Uri? linkUri = null);

    /// <summary>
    /// Shows a question message box with the given message and optional details.
    /// </summary>
    /// <param name="question">The message in the form of a question to show.</param>
    /// <param name="details">Additional details about the message.</param>
    /// <param name="buttons">The buttons to show in the message box. They will be shown in the same order as they appear in the array.
    ///                        If null, the default buttons (Yes, No and Cancel) will be used.
    ///                        You can deliver your own but the buttons will be sorted alphabetically.</param>
    /// <param name="defaultButton">The button that will be selected by default. If null that means that the text of the first button will be used.
    ///                             If the given button is not present in the buttons array the selection will be ignored.</param>
    string ShowQuestion(string question, string? details = null, string[]? buttons = null, string? defaultButton = null);
}
