/*
 * Gathers small helpers used across the importer. The helpers that touch the model build on the
 * static services in StudioProServices, so they assume it has already been constructed.
 * GetScopeVariableListOfTypeFileDocument relies on GetBaseEntity to climb inheritance chains.
 * CheckRuntimeModuleCompatibility relies on ParseVersion to turn dotted strings into comparable
 * versions.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Zenranix.DataImporter.Implementations.Constants;
using Zenranix.DataImporter.Implementations.DTO;
using Zenranix.DataImporter.Implementations.Services;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.DataTypes;
using Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels;
using Zenranix.StudioPro.ExtensionsAPI.Model.Microflows;

namespace Zenranix.DataImporter.Implementations.Utils
{
    public static class CommonUtils
    {
        #region Methods
        public static bool IsFileExists(string path)
        {
            return File.Exists(path);
        }

        /// <summary>
        /// The writer is flushed but not disposed, because disposing it would close the stream. The
        /// text is written as UTF-8 without a byte order mark, the StreamWriter default. The
        /// position is reset to 0 so the caller reads from the start, and the caller owns the
        /// returned stream.
        /// </summary>
        public static Stream GenerateStreamFromString(string s)
        {
            var stream = new MemoryStream();
            var writer = new StreamWriter(stream);
            writer.Write(s);
            writer.Flush();
            stream.Position = 0;
            return stream;
        }

        /// <summary>
        /// Creates a mapping for the given Java action parameter whose value is an expression
        /// parsed from the supplied text by the microflow expression service. The mapping is then
        /// attached to the call.
        /// </summary>
        public static void AddJavaActionParameterMapping(IModel model, IJavaActionCallAction javaActionCall, Zenranix.StudioPro.ExtensionsAPI.Model.JavaActions.IJavaActionParameter javaActionParameter, string micrlowExpressionStr)
        {
            var javaActionParameterMapping = model.Create<IJavaActionParameterMapping>();
            javaActionParameterMapping.Parameter = javaActionParameter.QualifiedName;
            var enumParamValue = model.Create<IBasicCodeActionParameterValue>();
            var expression = StudioProServices.MicroflowExpressionService.CreateFromString(micrlowExpressionStr);
            enumParamValue.Argument = expression;
            javaActionParameterMapping.ParameterValue = enumParamValue;
            javaActionCall.AddParameterMapping(javaActionParameterMapping);
        }

        /// <summary>
        /// Failures are logged when a log service exists and are never rethrown, so analytics
        /// cannot interrupt the caller.
        /// </summary>
        public static void SendAnalytics(string eventName, Dictionary<string, string> eventData)
        {
            try
            {
                StudioProServices.AnalyticsService.SendEvent(eventName, eventData);
            }
            catch (Exception ex)
            {
                if (StudioProServices.LogService != null)
                {
                    StudioProServices.LogService.Error(MxExceptionConstants.EX_MESSAGE_015, ex, nameof(SendAnalytics));
                }
            }
        }

        /// <summary>
        /// Follows Generalization links until it reaches an entity that has none, and returns that
        /// root. For Invoice extending Document extending System.FileDocument it returns
        /// System.FileDocument. An entity without a generalization is returned as is, and null
        /// input gives null. A link that resolves to null also ends the walk with null.
        /// </summary>
        public static IEntity GetBaseEntity(IEntity entity)
        {
            var currentEntity = entity;
            while (currentEntity?.Generalization is IGeneralization generalization)
            {
                currentEntity = generalization.Generalization.Resolve();
            }

            return currentEntity;
        }

        /// <summary>
        /// The delegate is invoked once to get the variables. Only entity-typed variables whose
        /// inheritance root is System.FileDocument are kept. Each DTO records the variable name and
        /// the variable's declared entity: a variable of MyModule.Invoice that extends
        /// System.FileDocument yields MyModule.Invoice, and a variable of System.FileDocument
        /// itself yields System.FileDocument.
        /// </summary>
        public static List<FileDocumentDto> GetScopeVariableListOfTypeFileDocument(Func<IReadOnlyList<IVariable>> variables)
        {
            var fileDocumentDtos = new List<FileDocumentDto>();
            var fileDocuments = variables.Invoke()
                                 .Where(v => v != null && v.DataType is EntityType)
                                 .ToList();

            foreach (var fileDocument in fileDocuments)
            {
                var entity = ((EntityType)fileDocument.DataType).EntityName.Resolve();
                var baseEntity = GetBaseEntity(entity);

                if (baseEntity?.QualifiedName.FullName == "System.FileDocument")
                {
                    var dto = new FileDocumentDto
                    {
                        Name = fileDocument.Name,
                        EntityType = entity?.Generalization is IGeneralization ? entity.QualifiedName.FullName : baseEntity.QualifiedName.FullName
                    };

                    fileDocumentDtos.Add(dto);
                }
            }

            return fileDocumentDtos;
        }

        /// <summary>
        /// Returns the CompareTo result against 1.4.0: negative when older, zero when equal and
        /// positive when newer. For example, "1.3.9" gives a negative value and "1.4.0" gives zero.
        /// </summary>
        public static int CheckRuntimeModuleCompatibility(string appModuleVersion)
        {
            var appRuntimeModuleVersion = ParseVersion(appModuleVersion);
            var minimumRequiredRuntimeModuleVersion = ParseVersion("1.4.0");
            return appRuntimeModuleVersion.CompareTo(minimumRequiredRuntimeModuleVersion);
        }

        public static Version ParseVersion(string versionString)
        {
            var parts = versionString.Split('.');
            if (parts.Length >= 3 && int.TryParse(parts[0], out var major) && int.TryParse(parts[1], out var minor) && int.TryParse(parts[2], out var patch))
            {
                return new Version(major, minor, patch);
            }
            else
            {
                throw new ArgumentException(MxExceptionConstants.EX_MESSAGE_039);
            }
        }
        #endregion
    }
}
