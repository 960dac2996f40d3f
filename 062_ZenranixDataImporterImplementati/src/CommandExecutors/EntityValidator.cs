/*
 * Checks a JSON entity definition against the template's module before the entity is created, and
 * replies with the first problem found or with success. Execute deserializes the JSON kept from
 * construction, takes the first entity mapping and passes it to Validate. Validate runs its checks
 * in a fixed order and stops at the first failure. The definition is sent back in the reply data
 * after Validate has set its IsDuplicate flag, so the page sees that flag whenever validation was
 * reached.
 */
using System;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using Zenranix.DataImporter.Implementations.Constants;
using Zenranix.DataImporter.Implementations.DTO;
using Zenranix.DataImporter.Implementations.Exceptions;
using Zenranix.DataImporter.Implementations.PostMessageProcessor;
using Zenranix.DataImporter.Implementations.Utils;
using Zenranix.DataImporter.Implementations.Validations;
using Zenranix.StudioPro.ExtensionsAPI.Model.ExcelDataImporter;

namespace Zenranix.DataImporter.Implementations.CommandExecutors
{
    /// <summary>
    /// Checks the entity definition of a template before it is created: a valid entity name that
    /// is not taken in the template's module, at least one column, and valid, distinct attribute
    /// names. The reply carries the definition back, with IsDuplicate set for a taken name.
    /// </summary>
    internal class EntityValidator : ICommandExecutor
    {
        private readonly string jsonString;

        private EntityValidator()
        {
        }

        public EntityValidator(string jsonString)
        {
            this.jsonString = jsonString;
        }

        public string Execute(params object[] args)
        {
            // This check is outside the try, so an empty argument list throws instead of producing
            // an error reply.
            if (args == null || args.Length == 0)
            {
                throw new MxException(MxExceptionConstants.EX_MESSAGE_004);
            }

            var response = new PostMessageCommandResponse();
            try
            {
                if (args[0] is not ITemplate template)
                {
                    throw new CommandExecutionException(MxExceptionConstants.EX_MESSAGE_012);
                }

                var options = new JsonSerializerOptions();
                options.Converters.Add(new JsonStringEnumConverter());
                var templateDto = string.IsNullOrWhiteSpace(jsonString) ? null : JsonSerializer.Deserialize<TemplateDto>(jsonString, options);
                if (templateDto == null)
                {
                    throw new CommandExecutionException(MxExceptionConstants.EX_MESSAGE_008);
                }

                if (templateDto.EntityMetaData == null || templateDto.EntityMetaData.Count == 0)
                {
                    throw new CommandExecutionException(MxExceptionConstants.EX_MESSAGE_009);
                }

                var entityMapping = templateDto.EntityMetaData.First();
                response.Message = Validate(entityMapping, template);
                // A null message is the only success signal, so Validate must return null exactly
                // when every check passes.
                response.IsSuccess = response.Message == null;
                if (!response.IsSuccess)
                {
                    response.Title = MxExceptionConstants.EX_MESSAGE_016;
                }

                // Set after Validate so the returned JSON carries the IsDuplicate flag. The catch
                // path sends no data at all.
                response.Data = JsonUtils.GetJson(templateDto);
            }
            catch (Exception ex)
            {
                var commandExecutionException = new CommandExecutionException(ex.Message, ex);
                response.IsSuccess = false;
                response.Message = commandExecutionException.Message;
                response.Title = MxExceptionConstants.EX_MESSAGE_016;
            }

            return JsonUtils.GetJson(response);
        }

        /// <summary>
        /// Returns the first problem found, or null when the definition can be created.
        /// </summary>
        private static string Validate(EntityMappingDto entityMapping, ITemplate template)
        {
            // Checked first. When the name fails here, the method returns before IsDuplicate is
            // written, so the flag keeps whatever value came in with the JSON.
            if (!DocumentNameValidation.ContainsOnlyLettersDigitsAndUnderscores(entityMapping.EntityName))
            {
                return MxExceptionConstants.EX_MESSAGE_007;
            }

            // A non-null lookup means an entity with this name is already found for this template;
            // this is the only path that sets IsDuplicate to true.
            if (EntityUtils.GetEntity(entityMapping.EntityName, template) != null)
            {
                entityMapping.IsDuplicate = true;
                return MxExceptionConstants.EX_MESSAGE_002;
            }

            entityMapping.IsDuplicate = false;
            // Only reached when the name is valid and free. A null or empty column list fails
            // here, before any attribute name is looked at.
            if (entityMapping.ColumnMetadata == null || entityMapping.ColumnMetadata.Count == 0)
            {
                return MxExceptionConstants.EX_MESSAGE_026;
            }

            if (entityMapping.ColumnMetadata.Any(column => !DocumentNameValidation.ContainsOnlyLettersDigitsAndUnderscores(column.AttributeName)))
            {
                return MxExceptionConstants.EX_MESSAGE_024;
            }

            // Attribute names are compared the way the model compares them, ignoring case.
            var duplicateNames = entityMapping.ColumnMetadata
                .GroupBy(column => column.AttributeName, StringComparer.OrdinalIgnoreCase)
                .Any(group => group.Count() > 1);
            // Example: columns named Price and price fall into one group of two, so EX_MESSAGE_025
            // is returned even though both names passed the format check above.
            return duplicateNames ? MxExceptionConstants.EX_MESSAGE_025 : null;
        }
    }
}
