using Zenranix.StudioPro.ExtensionsAPI.Drawing;

namespace Zenranix.StudioPro.ExtensionsAPI.UI.Services;

/// <summary>
/// Service for interaction with toast notifications.
/// </summary>
public interface INotificationPopupService
{
    /// <summary>
    /// Show a notification with the provided <paramref name="title"/>, <paramref name="message"/>, <paramref name="image"/> and <paramref name="timeout"/>
    /// </summary>
    /// <param name="title">The title of the notification to show.</param>
    /// <param name="message">The message of the notification to show.</param>
    /// <param name="image">The image of the notification to show.</param>
    /// <param name="timeout">The timeout duration in milliseconds before the notification automatically closes. The minimum timeout is 5000ms.</param>
    void ShowNotification(string title, string message, StudioProImage? image = null, int? timeout = null);
}
