/*
 * Static logging front end that forwards info and error messages to a replaceable ILogger. The
 * default logger shows each message in a dialog. The Format variants build the message with
 * string.Format and pass no details.
 */
using System;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.Integration
{
    internal class DialogLogger : ILogger
    {
        public void Info(string message, string details = null)
        {
            // The details overload is used only when details are present; otherwise the dialog
            // shows just the message.
            if (details != null)
            {
                Zenranix.Modeler.Utility.Dialogs.Info(message, details);
            }
            else
            {
                Zenranix.Modeler.Utility.Dialogs.Info(message);
            }
        }

        public void Error(string message, String details = null)
        {
            if (details != null)
            {
                Zenranix.Modeler.Utility.Dialogs.Error(message, details);
            }
            else
            {
                Zenranix.Modeler.Utility.Dialogs.Error(message);
            }
        }
    }

    public static class Log
    {
        public static void Info(String message, string details = null)
        {
            Logger.Info(message, details);
        }

        public static void InfoFormat(String messageFormat, params Object[] args)
        {
            // string.Format throws FormatException when the placeholders and args do not match.
            Info(string.Format(messageFormat, args));
        }

        public static void Error(String message, string details = null)
        {
            Logger.Error(message, details);
        }

        public static void ErrorFormat(String messageFormat, params Object[] args)
        {
            Error(string.Format(messageFormat, args));
        }

        /// <summary>
        /// Assigning another ILogger redirects every later message from all four methods.
        /// </summary>
        public static ILogger Logger { get; set; } = new DialogLogger();
    }
}
