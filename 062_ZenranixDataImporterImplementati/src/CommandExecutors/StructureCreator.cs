/*
 * Turns a JSON template description into a saved structure on a data importer document and answers
 * with a JSON response string. Execute rejects an empty argument list by throwing. It then passes
 * the document argument and the JSON stored at construction to CreateStructure. CreateStructure
 * deserializes the JSON and checks that it has entity metadata. When the document is a mapping
 * source, it saves the document through SaveDocument inside a model transaction and commits; any
 * exception inside CreateStructure becomes a failure response.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using Zenranix.DataImporter.Implementations.Constants;
using Zenranix.DataImporter.Implementations.DTO;
using Zenranix.DataImporter.Implementations.Documents;
using Zenranix.DataImporter.Implementations.Exceptions;
using Zenranix.DataImporter.Implementations.PostMessageProcessor;
using Zenranix.DataImporter.Implementations.Services.UI;
using Zenranix.DataImporter.Implementations.Utils;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.ExcelDataImporter;
using Zenranix.StudioPro.ExtensionsAPI.Model.Projects;

namespace Zenranix.DataImporter.Implementations.CommandExecutors
{
    /// <summary>
    /// Apply Structure
    /// </summary>
    internal class StructureCreator : ICommandExecutor
    {
        private readonly string JsonString;

        private StructureCreator()
        {
        }

        public StructureCreator(string message)
        {
            JsonString = message;
        }

        string ICommandExecutor.Execute(params object[] args)
        {
            // This check sits outside the try in CreateStructure, so a null or empty argument list
            // reaches the caller as an MxException, not as a JSON failure response.
            if (args == null || args.Length == 0)
            {
                throw new MxException(MxExceptionConstants.EX_MESSAGE_004);
            }

            return CreateStructure(args, JsonString);
        }

        public static string CreateStructure(object[] args, string JsonString)
        {
            var response = new PostMessageCommandResponse();

            _ = new Dictionary<string, string>();
            try
            {
                // Only an ITemplate first argument does any work; for anything else the block is
                // skipped and the returned response never has IsSuccess set to true.
                if (args[0] is ITemplate DataImporterDocument)
                {
                    var options = new JsonSerializerOptions();
                    // Lets enum-typed members of the DTO be read from their names written as JSON
                    // strings.
                    options.Converters.Add(new System.Text.Json.Serialization.JsonStringEnumConverter());
                    
                    TemplateDto templateDto = JsonSerializer.Deserialize<TemplateDto>(JsonString, options);
                  
                    using ITransaction transaction = ExtensionState.GetInstance.Model.StartTransaction("Transaction Create Structure started");

                    // Deserialize yields null for a JSON null literal; that case and an empty
                    // EntityMetaData list both throw before anything is saved, and the using scope
                    // disposes the transaction without Commit.
                    if (templateDto == null)
                    {
                        throw new CommandExecutionException(MxExceptionConstants.EX_MESSAGE_008);
                    }

                    if (templateDto.EntityMetaData == null || templateDto.EntityMetaData.Count == 0)
                    {
                        throw new CommandExecutionException(MxExceptionConstants.EX_MESSAGE_009);
                    }

                    // When the document is not a mapping source, nothing is saved or committed,
                    // yet the response below still reports success.
                    if (DataImporterDocument.UseAsMappingSource)
                    {
                        var saveDocument = new SaveDocument(DataImporterDocument, templateDto);

                        saveDocument.SaveDocumentAfterCreation(null);

                        transaction.Commit();

                        // Show the success message box
                        StudioProUiServices.MessageBoxService.ShowInformation(
                            $"A new structure named \"{DataImporterDocument.Name}\" successfully created in {ExtensionState.GetInstance.Module.Name}. \n\n" +
                            $"Next Step: In the next step, provide this structure as the schema source to create your mapping. Then, in the microflow, select “Import with mapping” to complete the process."
                        );
                    }

                    response.IsSuccess = true;
                }
            }
            catch (Exception ex)
            {
                var customEx = new CommandExecutionException(ex.Message, ex);
                response.IsSuccess = false;
                response.Title = MxExceptionConstants.EX_MESSAGE_TITLE_005;
                response.Message = customEx.Message;
            }

            return JsonUtils.GetJson(response);
        }
    }
}
