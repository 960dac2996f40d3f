/*
 * Reads a data importer document and returns its contents as JSON inside a JSON command response.
 * Execute checks the arguments and passes an ITemplate first argument to ReadTemplateData. A wrong
 * argument type or any exception becomes a failure response titled EX_MESSAGE_010.
 * ReadTemplateData is public and static, takes a document directly and returns the response object
 * before serialization.
 */
using System;
using Zenranix.DataImporter.Implementations.Constants;
using Zenranix.DataImporter.Implementations.Documents;
using Zenranix.DataImporter.Implementations.Exceptions;
using Zenranix.DataImporter.Implementations.PostMessageProcessor;
using Zenranix.DataImporter.Implementations.Utils;
using Zenranix.StudioPro.ExtensionsAPI.Model.ExcelDataImporter;

namespace Zenranix.DataImporter.Implementations.CommandExecutors
{
    public class TemplateDataReader : ICommandExecutor
    {
        private readonly string JsonString;

        private TemplateDataReader()
        {
        }

        public TemplateDataReader(string message)
        {
            JsonString = message;
        }

        string ICommandExecutor.Execute(params object[] args)
        {
            var response = new PostMessageCommandResponse();
            try
            {
                // The check is inside the try, so an empty argument list also comes back as a
                // failure response instead of an exception.
                if (args == null || args.Length == 0)
                {
                    throw new MxException(MxExceptionConstants.EX_MESSAGE_004);
                }

                if (args[0] is ITemplate DataImporterDocument)
                {
                    response = ReadTemplateData(DataImporterDocument);
                }
                else
                {
                    response.IsSuccess = false;
                    response.Message = MxExceptionConstants.EX_MESSAGE_012;
                    response.Title = MxExceptionConstants.EX_MESSAGE_010;
                }
            }
            catch (Exception ex)
            {
                var customEx = new CommandExecutionException(ex.Message, ex);
                response.IsSuccess = false;
                response.Message = customEx.Message;
                response.Title = MxExceptionConstants.EX_MESSAGE_010;
            }

            return JsonUtils.GetJson(response);
        }

        public static PostMessageCommandResponse ReadTemplateData(ITemplate DataImporterDocument)
        {
            PostMessageCommandResponse response = new ();

            // Execute never gets here with null, because its type pattern does not match null;
            // this guard handles direct callers.
            if (DataImporterDocument == null)
            {
                response.IsSuccess = false;
                response.Message = MxExceptionConstants.EX_MESSAGE_004;
                response.Title = MxExceptionConstants.EX_MESSAGE_010;
                return response;
            }

            var readDocument = new MxReadDocument(DataImporterDocument);
            // A null result from ReadDocument(false) is reported as failure EX_MESSAGE_011. Any
            // other result is serialized and stored in Data as a JSON string, which Execute then
            // serializes again inside the response.
            var data = readDocument.ReadDocument(false);
            if(data != null){
            var dataJson = JsonUtils.GetJson(data);
            response.IsSuccess = true;
            response.Data = dataJson;
            } else{
                 response.IsSuccess = false;
                response.Message = MxExceptionConstants.EX_MESSAGE_011;
                response.Title = MxExceptionConstants.EX_MESSAGE_010;
            }


            return response;
        }
    }
}
