/*
 * Reads the UseAsMappingSource flag of the template passed as the first argument and returns it in
 * a JSON response. A missing template and any other exception both end in the catch, which builds
 * an unsuccessful response with the exception's message and a fixed title, so Execute returns JSON
 * and does not throw.
 */
using System;
using Zenranix.DataImporter.Implementations.Constants;
using Zenranix.DataImporter.Implementations.DTO;
using Zenranix.DataImporter.Implementations.Exceptions;
using Zenranix.DataImporter.Implementations.PostMessageProcessor;
using Zenranix.DataImporter.Implementations.Utils;
using Zenranix.StudioPro.ExtensionsAPI.Model.ExcelDataImporter;

namespace Zenranix.DataImporter.Implementations.CommandExecutors
{
    /// <summary>
    /// Tells the template editor which flow its template belongs to: Data is "true" for a mapping
    /// source (import with mapping) and "false" for a direct import.
    /// </summary>
    internal class CheckFlowSelection : ICommandExecutor
    {
        private readonly string jsonString;

        private CheckFlowSelection()
        {
        }

        public CheckFlowSelection(string jsonString)
        {
            this.jsonString = jsonString;
        }

        public string Execute(params object[] args)
        {
            var response = new PostMessageCommandResponse();
            try
            {
                // The first argument must be an ITemplate; null or empty arguments, or another
                // type in args[0], throw here and are reported through the catch below.
                if (args == null || args.Length == 0 || args[0] is not ITemplate template)
                {
                    throw new CommandExecutionException(MxExceptionConstants.EX_MESSAGE_012);
                }

                response.IsSuccess = true;
                response.Message = CommandCode.CheckFlowSelection.ToString();
                // true becomes "true" and false becomes "false", the same lowercase form
                // CheckDarkTheme uses.
                response.Data = template.UseAsMappingSource.ToString().ToLowerInvariant();
            }
            catch (Exception ex)
            {
                // Wrapping keeps the original message, so the response carries the text of
                // whatever exception was thrown.
                var commandExecutionException = new CommandExecutionException(ex.Message, ex);
                response.IsSuccess = false;
                response.Message = commandExecutionException.Message;
                response.Title = MxExceptionConstants.EX_MESSAGE_041;
            }

            return JsonUtils.GetJson(response);
        }
    }
}
