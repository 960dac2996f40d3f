/*
 * Fills an Oops dialog with a header, a body and a button row. The header has an error icon and
 * the exception message, and the body is an expanding read-only text area with the full exception
 * text. Init replaces the dialog's content, and the button row it builds also sets the dialog's
 * default button and a Load handler, so it belongs before the dialog is shown. The "Send report"
 * button appears only when a sender is given and reports that a forced send is required.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using Eto.Forms;
using Eto.Drawing;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Theming;
using Icon = Zenranix.Modeler.Theming.Icon;

namespace Zenranix.Modeler.Core.View.ExceptionHandling;

internal static class UnhandledExceptionDialogContent
{
    private const int MARGIN = 8;

    public static void Init(Dialog dialog, Exception exception, IOopsCrashAnalyticsEventSender? oopsCrashAnalyticsEventSender)
    {
        dialog.Title = Localizations.I18n("Oops!");

        dialog.Resizable = true;
        dialog.Maximizable = true;
        dialog.MinimumSize = new Size(400, 400);

        // Theme colours are applied only on Windows; other platforms keep the dialog's default
        // colours.
        if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
        {
            dialog.BackgroundColor = ColorScheme.Window.Background;
        }

        var content = new StackLayout
        {
            Padding = MARGIN,
            Spacing = MARGIN,
            HorizontalContentAlignment = HorizontalAlignment.Stretch,
            Size = new Size(650, 500),
        };

        var icon = new Icon(EtoIcons.Error_32, IconSize.Large);
        // The two line breaks separate the fixed header sentence from the exception message
        // appended after it.
        var extraHeaderText = Environment.NewLine + Environment.NewLine + exception.Message;
        content.Items.Add(CreateHeader(icon, extraHeaderText));
        // The true flag lets the text area take whatever height the header and the buttons leave.
        content.Items.Add(new StackLayoutItem(CreateBody(exception), true));
        content.Items.Add(CreateButtons(dialog, exception, oopsCrashAnalyticsEventSender));
        dialog.Content = content;
    }

    private static StackLayout CreateHeader(Icon icon, string extraHeaderText)
    {
        var text = Localizations.I18n("Something went wrong in Studio Pro.{0}", extraHeaderText);
        var label = new Label { Text = text };

        if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
        {
            label.TextColor = ColorScheme.Text.Default;
        }
        
        return new StackLayout
        {
            Orientation = Orientation.Horizontal,
            Spacing = 2 * MARGIN,
            Padding = MARGIN,
            Items =
            {
                new ImageView
                {
                    Image = icon.Image,
                    Size = new Size(icon.DisplayWidth, icon.DisplayHeight)
                },
                new StackLayoutItem(label, true)
            },
        };
    }

    private static Control CreateBody(Exception exception)
    {
        return new TextArea
        {
            ReadOnly = true,
            Wrap = true,
            Text = GetExceptionText(exception),
            CaretIndex = 0
        };
    }

    private static string GetExceptionText(Exception exception)
    {
        var exceptionText = exception.ToString();
        // The per-type loader failures are appended as their distinct non-null messages, each
        // under its own separator line. For example, three loaders failing with the same message
        // add a single block.
        if (exception is ReflectionTypeLoadException typeLoadException)
        {
            var loaderMessages = typeLoadException.LoaderExceptions.Where(e => e != null)!.Select(e => e.Message).Distinct();
            foreach (var message in loaderMessages)
            {
                exceptionText += Environment.NewLine + "--- LoaderException ---" + Environment.NewLine + message;
            }
        }
        return exceptionText;
    }

    private static Control CreateButtons(Dialog dialog, Exception exception, IOopsCrashAnalyticsEventSender? oopsCrashAnalyticsEventSender)
    {
        var copyDetails = new Command { MenuText = Localizations.I18n("Copy details") };
        copyDetails.Executed += (_, _) =>
        {
            // The copied text is the plain ToString, without the loader messages that the text
            // area appends.
            Clipboard.Instance.Text = exception.ToString();
        };
        var copyDetailsButton = new Button
        {
            Text = copyDetails.MenuText,
            Command = copyDetails,
            Width = 100
        };

        var sendReportButton = CreateSendReportButton(dialog, exception, oopsCrashAnalyticsEventSender);
        
        var close = new Command { MenuText = Localizations.I18n("Close") };
        close.Executed += (_, _) =>
        {
            dialog.Close();
        };
        var closeButton = new Button
        {
            Text = close.MenuText,
            Command = close
        };
        
        // Both lists keep Close last, so it is always the rightmost button.
        List<Button> buttons = sendReportButton is null ? [copyDetailsButton, closeButton] : [copyDetailsButton, sendReportButton, closeButton];
        
        var horLayout = new StackLayout
        {
            Orientation = Orientation.Horizontal
        };
        // The empty expanding item pushes every button to the right edge of the row.
        horLayout.Items.Add(new StackLayoutItem { Expand = true });
        foreach (var button in buttons)
        {
            horLayout.Items.Add(button);
            // A MARGIN-wide spacer goes between buttons but not after the last one; IndexOf finds
            // the right position because each button is in the list only once.
            if (buttons.IndexOf(button) < buttons.Count - 1)
            {
                horLayout.Items.Add(new Panel { Width = MARGIN });
            }
        }

        // Close is the default button and receives focus once the dialog loads, so pressing Enter
        // dismisses the dialog.
        dialog.DefaultButton = closeButton;
        dialog.Load += (_, _) => closeButton.Focus();

        return horLayout;
    }

    private static Button? CreateSendReportButton(Dialog dialog, Exception exception, IOopsCrashAnalyticsEventSender? oopsCrashAnalyticsEventSender)
    {
        // Comparing with true also covers a null sender, where the conditional call yields null
        // rather than false.
        if (oopsCrashAnalyticsEventSender?.ForceSendIsRequired() != true)
        {
            return null;
        }

        var sendReportCommand = new Command { MenuText = Localizations.I18n("Send report") };
        sendReportCommand.Executed += (_, _) =>
        {
            // Passes true because the report is sent from the Oops dialog itself; the dialog
            // closes after the send.
            oopsCrashAnalyticsEventSender.ForceSend(exception, true);
            dialog.Close();
        };
        var button = new Button { Text = sendReportCommand.MenuText, Command = sendReportCommand, Width = 100 };
        return button;
    }
}
