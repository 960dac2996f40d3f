/*
 * Closes the dialog passed as the second argument through the Studio Pro dialog service. Only a
 * failure produces JSON: a missing or wrongly typed dialog argument, or an exception from the
 * dialog service, is caught and turned into an unsuccessful response with its message and a fixed
 * title.
 */
using System;
using Zenranix.DataImporter.Implementations.Constants;
using Zenranix.DataImporter.Implementations.DTO;
using Zenranix.DataImporter.Implementations.Exceptions;
using Zenranix.DataImporter.Implementations.PostMessageProcessor;
using Zenranix.DataImporter.Implementations.Services.UI;
using Zenranix.DataImporter.Implementations.Utils;
using Zenranix.StudioPro.ExtensionsAPI.UI.Dialogs;

namespace Zenranix.DataImporter.Implementations.CommandExecutors
{
    /// <summary>
    /// Closes the dialog that sent the command (the import action's properties dialog, without
    /// saving). Returns null once the dialog is closed, since there is no page left to reply to.
    /// </summary>
    internal class CloseActivityWindow : ICommandExecutor
    {
        private readonly string jsonString;

        private CloseActivityWindow()
        {
        }

        public CloseActivityWindow(string jsonString)
        {
            this.jsonString = jsonString;
        }

        public string Execute(params object[] args)
        {
            var response = new PostMessageCommandResponse();
            try
            {
                // The dialog is read from args[1], so at least two arguments are needed, and
                // args[0] is not inspected; any object not derived from ModalDialogViewModelBase
                // fails here.
                if (args == null || args.Length < 2 || args[1] is not ModalDialogViewModelBase dialog)
                {
                    throw new CommandExecutionException(MxExceptionConstants.EX_MESSAGE_040);
                }

                StudioProUiServices.DialogService.CloseDialog(dialog);
                // Callers must treat a null return as success, since every failure path returns
                // JSON.
                return null;
            }
            catch (Exception ex)
            {
                var commandExecutionException = new CommandExecutionException(ex.Message, ex);
                response.IsSuccess = false;
                response.Message = commandExecutionException.Message;
                response.Title = MxExceptionConstants.EX_MESSAGE_038;
            }

            return JsonUtils.GetJson(response);
        }
    }
}
