/*
 * Rewrites a Studio Pro model so that data-importer activities inside microflows become calls to
 * runtime Java actions of the DataImporter module, and can then remove the template documents from
 * the model. There are two passes that work the same way. Each walks every non-excluded microflow
 * in every module's folder tree and collects matching action activities. Within one transaction
 * per microflow, it then swaps each activity's action for a newly created Java action call. The
 * parameters of that call are filled with expression text: variables are given a "$" prefix, and
 * fixed values are wrapped in single quotes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Zenranix.DataImporter.Extension.Configurations;
using Zenranix.DataImporter.Implementations.DTO;
using Zenranix.DataImporter.Implementations.Documents;
using static Zenranix.DataImporter.Implementations.Services.StudioProServices;
using Zenranix.DataImporter.Implementations.Utils;
using Zenranix.DataImporter.ZenranixBuildExtension.Exceptions;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.DataTypes;
using Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels;
using Zenranix.StudioPro.ExtensionsAPI.Model.ExcelDataImporter;
using Zenranix.StudioPro.ExtensionsAPI.Model.JavaActions;
using Zenranix.StudioPro.ExtensionsAPI.Model.Microflows;
using Zenranix.StudioPro.ExtensionsAPI.Model.Microflows.Actions;
using Zenranix.StudioPro.ExtensionsAPI.Model.Projects;

namespace Zenranix.DataImporter.ZenranixBuildExtension
{
    /// <summary>
    /// Holds no state; every method works only on the model or documents passed in, and each pass
    /// that changes the model opens and commits its own transaction.
    /// </summary>
    public static class ModelGenerator
    {
        /// <summary>
        /// Gathers every template document from all modules into a concrete list, so that the same
        /// set can later be handed to RemoveDocumentsFromModel.
        /// </summary>
        public static List<ITemplate> GetAllDataImporterDocuments(IModel model)
        {
            List<ITemplate> allDataImporterDocuments = GetAllDocumentsOfType<ITemplate>(model.Root).ToList();

            return allDataImporterDocuments;
        }

        /// <summary>
        /// Starts the recursive folder walk at each module and flattens the per-module results into
        /// one lazily evaluated sequence.
        /// </summary>
        public static IEnumerable<T> GetAllDocumentsOfType<T>(IProject aProject)
        {
            return aProject.GetModules().SelectMany(GetAllDocumentsOfType<T>);
        }

        /// <summary>
        /// Walks depth-first: documents from subfolders come first, then the documents directly in
        /// this folder. OfType drops any document that does not implement T, and the recursion ends
        /// at folders that have no subfolders.
        /// </summary>
        private static IEnumerable<T> GetAllDocumentsOfType<T>(IFolderBase aFolderBase)
        {
            return aFolderBase.GetFolders().SelectMany(GetAllDocumentsOfType<T>).Concat(aFolderBase.GetDocuments().OfType<T>());
        }

        /// <summary>
        /// Makes no change when the DataImporter module cannot be resolved; GetModule has already
        /// logged a warning. Excluded microflows are skipped and keep their original activities.
        /// </summary>
        public static void ReplaceAllCustomActivityWithJavaAction(IModel aModel, List<ITemplate> allDataImporterDocuments)
        {
            if (GetModule(aModel, "DataImporter") == null)
            {
                return;
            }

            foreach (IMicroflow microflow in
                     GetAllDocumentsOfType<IMicroflow>(aModel.Root).Where(mf => !mf.Excluded))
            {
                ReplaceCustomActivityInMicroflow(aModel, microflow);
            }
        }

        /// <summary>
        /// Returns null instead of throwing when no module has that name. The logged warning text
        /// is fixed and does not depend on aModuleName.
        /// </summary>
        public static IModule GetModule(IModel aModel, string aModuleName)
        {
            IModule module = aModel.ToQualifiedName<IModule>(aModuleName).Resolve();
            if (module == null)
            {
                LogService.Warn("The build extension has failed due to the absence of the runtime module containing the actual java action named 'DataImport' from the marketplace module. Please make sure to fulfill this condition before proceeding with the extension build.");
            }

            return module;
        }

        /// <summary>
        /// Returns before opening a transaction when the microflow has no matching activities. If
        /// any replacement throws, Commit is never reached and the exception leaves the method.
        /// </summary>
        private static void ReplaceCustomActivityInMicroflow(IModel aModel, IMicroflow aMicroflow)
        {
            IEnumerable<IActionActivity> customActivities = FindCustomActivityInMicroflow(aMicroflow);
            // Any() evaluates the lazy filter once only to test for matches; the list used for the
            // loop is built separately below.
            if (!customActivities.Any())
            {
                return;
            }

            using ITransaction transaction = aModel.StartTransaction("Replace custom activity with runtime java action started");

            // ToList takes a snapshot first, because the filter reads each activity's Action and
            // the loop overwrites it, so a lazily re-evaluated query would see activities that
            // have already changed.
            foreach (IActionActivity activity in customActivities.ToList())
            {
                ReplaceCustomActivityWithJavaActionCall(aModel, activity);
            }

            transaction.Commit();
        }

        /// <summary>
        /// Filters lazily; if reading Action throws for an activity, that activity counts as a
        /// non-match and the scan carries on.
        /// </summary>
        private static IEnumerable<IActionActivity> FindCustomActivityInMicroflow(IMicroflow aMicroflow)
        {
            return MicroflowService.GetAllMicroflowActivities(aMicroflow).OfType<IActionActivity>()
                .Where(i =>
                {
                    try
                    {
                        return i.Action is IImportExcelDataAction;
                    }
                    catch
                    {
                        return false;
                    }
                });
        }

        /// <summary>
        /// Converts one import-Excel-data activity into a call to DataImporter.DataImport with
        /// three mapped parameters: DataFile, MappingTemplate and Entity. Throws
        /// DataImporterBuildException when the Java action is missing or excluded, or when the
        /// template or its sheet cannot be found.
        /// </summary>
        private static void ReplaceCustomActivityWithJavaActionCall(IModel model, IActionActivity aCustomActivity)
        {
            // Acts as a guard so the method is harmless if it is called with any other kind of
            // action.
            if (aCustomActivity.Action is not IImportExcelDataAction importExcelDataAction)
            {
                return;
            }

            // The target Java action is resolved again for every activity; the ?? throw turns a
            // failed resolve into a build error.
            IJavaAction runtimeJavaAction = model.ToQualifiedName<IJavaAction>("DataImporter.DataImport").Resolve() ?? throw new DataImporterBuildException("Could not resolve runtime Java Action : DataImporter.DataImport");

            if (runtimeJavaAction.Excluded)
            {
                throw new DataImporterBuildException("Could not resolve runtime Java Action : DataImporter.DataImport");
            }

            IJavaActionCallAction javaActionCall = model.Create<IJavaActionCallAction>();
            javaActionCall.JavaAction = runtimeJavaAction.QualifiedName;
            // Keeps the original output variable name, so later activities that use the imported
            // result still refer to the same variable.
            javaActionCall.OutputVariableName = importExcelDataAction.OutputVariableName;

            // FileVariableName holds two hyphen-separated parts. For example,
            // "UploadFile-MyModule.Doc" gives Name "UploadFile" and EntityType "MyModule.Doc".
            string[] splittedFile = importExcelDataAction.FileVariableName.Split('-');
            FileDocumentDto documentDto = new()
            {
                Name = splittedFile[0],
                EntityType = splittedFile[1]
            };

            // The "$" prefix makes this a variable reference expression, so Name "UploadFile"
            // becomes "$UploadFile".
            string dataFile = $"{"$"}{documentDto.Name}";
            // Parameter keys are the Java action's full name plus the parameter name, for example
            // "DataImporter.DataImport.DataFile", and they are resolved to the parameter that gets
            // mapped.
            string dataFileKey = $"{runtimeJavaAction.QualifiedName.FullName}.DataFile";

            CommonUtils.AddJavaActionParameterMapping(model, javaActionCall, model.ToQualifiedName<IJavaActionParameter>(dataFileKey).Resolve(), dataFile);

            ITemplate template = importExcelDataAction.Template.Resolve() ?? throw new DataImporterBuildException("TemplateName not found");

            // The template is read into a Template object and serialized to JSON, so the runtime
            // action receives the whole template definition as one string argument.
            Template templateDocument = new MxReadDocument(template).ReadDocument(true) ?? throw new DataImporterBuildException("Failed to read template document");
            string templateJson = JsonUtils.GetJson(templateDocument);
            // Single quotes turn the JSON into a string literal expression; a quote inside the
            // JSON text is doubled so the literal stays intact.
            string strTemplateJson = $"{"'"}{templateJson.Replace("'", "''")}{"'"}";
            string strTemplateKey = $"{runtimeJavaAction.QualifiedName.FullName}.MappingTemplate";
            CommonUtils.AddJavaActionParameterMapping(model, javaActionCall, model.ToQualifiedName<IJavaActionParameter>(strTemplateKey).Resolve(), strTemplateJson);

            // Takes the entity from the first sheet of an Excel template, or otherwise from the
            // single sheet of a CSV template. It throws when neither template kind yields an
            // entity.
            IQualifiedName<IEntity> entityQualifiedName = (template.Contents as IExcelTemplateContents)?.GetSheets()[0]?.Entity ?? (template.Contents as ICSVTemplateContents)?.Sheet.Entity ?? throw new DataImporterBuildException("Sheet cannot be null");

            // Passes the entity's qualified name as a quoted literal, for example
            // 'MyModule.Customer'.
            string strEntityName = $"{"'"}{entityQualifiedName.Resolve().QualifiedName}{"'"}";
            string strEntityNameKey = $"{runtimeJavaAction.QualifiedName.FullName}.Entity";
            CommonUtils.AddJavaActionParameterMapping(model, javaActionCall, model.ToQualifiedName<IJavaActionParameter>(strEntityNameKey).Resolve(), strEntityName);

            // Replacing only the Action keeps the activity itself, with its place and flows in the
            // microflow, unchanged.
            aCustomActivity.Action = javaActionCall;
        }

        /// <summary>
        /// Removes each document from its containing folder or module inside one transaction. Run
        /// it after the replace passes, because those passes resolve and read these templates.
        /// </summary>
        public static void RemoveDocumentsFromModel(IModel aModel, List<ITemplate> aDocuments)
        {
            using ITransaction transaction = aModel.StartTransaction("Remove Data Importer documents");
            aDocuments.ForEach((document) =>
            {
                ((IFolderBase)document.Container).RemoveDocument(document);
            });

            transaction.Commit();
        }

        /// <summary>
        /// The same gate and microflow walk as the custom-activity pass, applied here to import-XML
        /// actions.
        /// </summary>
        public static void ReplaceAllImportMappingWithJavaAction(IModel aModel, List<ITemplate> allDataImporterDocuments)
        {
            if (GetModule(aModel, "DataImporter") == null)
            {
                return;
            }

            foreach (IMicroflow microflow in
                     GetAllDocumentsOfType<IMicroflow>(aModel.Root).Where(mf => !mf.Excluded))
            {
                ReplaceImportMappingInMicroflow(aModel, microflow);
            }
        }

        /// <summary>
        /// Uses the same snapshot-then-replace pattern and per-microflow transaction as
        /// ReplaceCustomActivityInMicroflow.
        /// </summary>
        private static void ReplaceImportMappingInMicroflow(IModel aModel, IMicroflow aMicroflow)
        {
            IEnumerable<IActionActivity> customActivities = FindImportMappingInMicroflow(aMicroflow);
            if (!customActivities.Any())
            {
                return;
            }

            using ITransaction transaction = aModel.StartTransaction("Replace import mapping acivity with runtime java action started");

            foreach (IActionActivity activity in customActivities.ToList())
            {
                ReplaceImportMappingWithJavaActionCall(aModel, activity);
            }

            transaction.Commit();
        }

        /// <summary>
        /// Converts an import-XML activity into a call to DataImporter.DataImportMapping. It maps
        /// InputVariable, ImportMappingName, Range, ShouldCommit, StoreInVariable and
        /// ReturnTypeParam. It also maps TemplateJSON and SheetName when the sheet resolves,
        /// MappingParameter when one is set, and OutputVariableName when the result is stored.
        /// </summary>
        private static void ReplaceImportMappingWithJavaActionCall(IModel model, IActionActivity aImportXmlActivity)
        {
            // Leaves untouched any XML action whose mapping is absent, does not resolve or has no
            // source reference; only mappings built on an importer sheet are rewritten.
            if (aImportXmlActivity.Action is not IImportXmlAction importXmlAction ||
                importXmlAction.ResultHandling.ImportMappingCall?.Mapping?.Resolve()?.MappingSourceReference == null)
            {
                return;
            }

            IJavaAction runtimeJavaAction = model.ToQualifiedName<IJavaAction>("DataImporter.DataImportMapping").Resolve();

            if (runtimeJavaAction == null)
            {
                throw new DataImporterBuildException("Could not resolve runtime Java Action : DataImporter.DataImport");
            }

            var runtimeJavaActiondoc = runtimeJavaAction;
            if (runtimeJavaActiondoc.Excluded)
            {
                throw new DataImporterBuildException("Could not resolve runtime Java Action : DataImporter.DataImport");
            }

            IJavaActionCallAction javaActionCall = model.Create<IJavaActionCallAction>();
            javaActionCall.JavaAction = runtimeJavaAction.QualifiedName;

            // The XML document variable is passed by reference, for example "$XmlDoc".
            string strXmlDocument = $"{"$"}{importXmlAction.XmlDocumentVariableName}";
            string strXmlDocKey = $"{runtimeJavaAction.QualifiedName.FullName}.InputVariable";
            CommonUtils.AddJavaActionParameterMapping(model, javaActionCall, model.ToQualifiedName<IJavaActionParameter>(strXmlDocKey).Resolve(), strXmlDocument);

            // The mapping is passed by name as a quoted literal rather than as a reference.
            string strImportMapping = $"{"'"}{importXmlAction.ResultHandling.ImportMappingCall.Mapping.FullName}{"'"}";
            string strMappingNameKey = $"{runtimeJavaAction.QualifiedName.FullName}.ImportMappingName";
            CommonUtils.AddJavaActionParameterMapping(model, javaActionCall, model.ToQualifiedName<IJavaActionParameter>(strMappingNameKey).Resolve(), strImportMapping);

            // For an Excel sheet source, the sheet's parent template supplies TemplateJSON. Quotes
            // inside the sheet name are doubled, so a name such as Bob's becomes 'Bob''s'. If the
            // sheet does not resolve, neither parameter is mapped.
            if (importXmlAction.ResultHandling.ImportMappingCall.Mapping.Resolve().MappingSourceReference is IExcelSheetMappingSourceReference)
            {
                IExcelSheet? excelSheet = (importXmlAction.ResultHandling.ImportMappingCall.Mapping.Resolve()
                    .MappingSourceReference as IExcelSheetMappingSourceReference)?.ExcelSheet.Resolve();
                if (excelSheet != null)
                {
                    ITemplate template = excelSheet.ParentDocumentId.Resolve();
                    if (template == null)
                    {
                        throw new DataImporterBuildException("Template cannot be null");
                    }

                    SetTemplateJsonParam(model, runtimeJavaAction, javaActionCall, template);

                    string strSheetName = $"{"'"}{excelSheet.Name.Replace("'", "''")}{"'"}";
                    string strSheetNameKey = $"{runtimeJavaAction.QualifiedName.FullName}.SheetName";

                    CommonUtils.AddJavaActionParameterMapping(model, javaActionCall, model.ToQualifiedName<IJavaActionParameter>(strSheetNameKey).Resolve(), strSheetName);
                }
            }
            else
            {
                // The CSV branch mirrors the Excel one: the template comes from the CSV sheet's
                // parent document, and the sheet name is wrapped in quotes.
                if (importXmlAction.ResultHandling.ImportMappingCall.Mapping.Resolve().MappingSourceReference is ICsvSheetMappingSourceReference)
                {
                    ICSVSheet? csvSheet = (importXmlAction.ResultHandling.ImportMappingCall.Mapping.Resolve()
                        .MappingSourceReference as ICsvSheetMappingSourceReference)?.CsvSheet.Resolve();
                    if (csvSheet != null)
                    {
                        ITemplate template = csvSheet.ParentDocumentId.Resolve();
                        if (template == null)
                        {
                            throw new DataImporterBuildException("Template cannot be null");
                        }

                        SetTemplateJsonParam(model, runtimeJavaAction, javaActionCall, template);

                        string strSheetName = $"{"'"}{csvSheet.Name}{"'"}";
                        string strSheetNameKey = $"{runtimeJavaAction.QualifiedName.FullName}.SheetName";
                        CommonUtils.AddJavaActionParameterMapping(model, javaActionCall, model.ToQualifiedName<IJavaActionParameter>(strSheetNameKey).Resolve(), strSheetName);
                    }
                }
            }

            // A mapping argument is passed by variable reference, and only when the call names
            // one.
            if (!string.IsNullOrEmpty(importXmlAction.ResultHandling.ImportMappingCall.MappingArgumentVariableName))
            {
                // Mapping Argument
                string strMappingParamVariableName =
                    $"{"$"}{importXmlAction.ResultHandling.ImportMappingCall.MappingArgumentVariableName}";
                string strMappingParamVariableNameKey = $"{runtimeJavaAction.QualifiedName.FullName}.MappingParameter";
                CommonUtils.AddJavaActionParameterMapping(model, javaActionCall, model.ToQualifiedName<IJavaActionParameter>(strMappingParamVariableNameKey).Resolve(), strMappingParamVariableName);

            }

            // Encodes the range as a quoted number or expression. A constant single-object range
            // gives '1', any other constant range gives '-1', a custom range gives its limit
            // expression in quotes, and any other range type gives '-1'.
            string stringRange = importXmlAction.ResultHandling.ImportMappingCall.Range switch
            {
                IConstantRange constRange => HandleConst(constRange),
                ICustomRange custRange => HandleCustomRange(custRange),
                _ => HandleDefault()
            };

            string strRangeNameKey = $"{runtimeJavaAction.QualifiedName.FullName}.Range";
            CommonUtils.AddJavaActionParameterMapping(model, javaActionCall, model.ToQualifiedName<IJavaActionParameter>(strRangeNameKey).Resolve(), stringRange);

            // The Commit setting's ToString text is passed as a quoted literal.
            string strCommitName = $"{"'"}{importXmlAction.ResultHandling.ImportMappingCall.Commit.ToString()}{"'"}";
            string strCommitNameKey = $"{runtimeJavaAction.QualifiedName.FullName}.ShouldCommit";
            CommonUtils.AddJavaActionParameterMapping(model, javaActionCall, model.ToQualifiedName<IJavaActionParameter>(strCommitNameKey).Resolve(), strCommitName);

            // StoreInVariable is passed as a bare lowercase boolean, "true" or "false", with no
            // quotes.
            CommonUtils.AddJavaActionParameterMapping(model, javaActionCall, model.ToQualifiedName<IJavaActionParameter>(runtimeJavaAction.QualifiedName.FullName + ".StoreInVariable").Resolve(), importXmlAction.ResultHandling.StoreInVariable.ToString().ToLower());

            // When the result is stored, ReturnTypeParam carries the quoted entity name of the
            // list or object type, and any other variable type throws. The output name is passed
            // both as a parameter and as the call's own output variable.
            if (importXmlAction.ResultHandling.StoreInVariable)
            {
                // Output Param
                string strReturnTypeParamName =
                    $"{runtimeJavaAction.QualifiedName.FullName}.ReturnTypeParam";


                string returnType = importXmlAction.ResultHandling.VariableType switch
                {
                    ListType list => HandleListType(list),
                    ObjectType obj => HandleObjectType(obj),
                    _ => throw new DataImporterBuildException("Supported data types are List or Object type.")
                };

                CommonUtils.AddJavaActionParameterMapping(model, javaActionCall, model.ToQualifiedName<IJavaActionParameter>(strReturnTypeParamName).Resolve(), returnType);

                string strOutput = $"{"'"}{importXmlAction.ResultHandling.OutputVariableName}{"'"}";
                string strOutputKey = $"{runtimeJavaAction.QualifiedName.FullName}.OutputVariableName";
                CommonUtils.AddJavaActionParameterMapping(model, javaActionCall, model.ToQualifiedName<IJavaActionParameter>(strOutputKey).Resolve(), strOutput);

                javaActionCall.OutputVariableName = importXmlAction.ResultHandling.OutputVariableName;
            }
            else
            {
                // When nothing is stored, ReturnTypeParam still gets a value: the empty string
                // literal ''.
                string strReturnTypeParam = $"{'\''}{string.Empty}{'\''}";
                string strReturnTypeParamName = $"{runtimeJavaAction.QualifiedName.FullName}.ReturnTypeParam";
                CommonUtils.AddJavaActionParameterMapping(model, javaActionCall, model.ToQualifiedName<IJavaActionParameter>(strReturnTypeParamName).Resolve(), strReturnTypeParam);
            }

            // Swaps in the new call only after all parameters are mapped, so a throw earlier in
            // the method leaves the activity unchanged.
            aImportXmlActivity.Action = javaActionCall;
        }

        /// <summary>
        /// Returns the quoted full entity name, for example 'MyModule.Order'.
        /// </summary>
        private static string HandleObjectType(ObjectType objectType)
        {
            return $"{"'"}{objectType.EntityName.FullName}{"'"}";
        }

        /// <summary>
        /// Produces the same format as HandleObjectType, namely the quoted full entity name of the
        /// list's element entity.
        /// </summary>
        private static string HandleListType(ListType listType)
        {
            return $"{"'"}{listType.EntityName.FullName}{"'"}";
        }

        /// <summary>
        /// Used for range types that match neither known case, and gives the same '-1' as a
        /// constant range that is not a single object.
        /// </summary>
        private static string HandleDefault()
        {
            return $"{"'"}{"-1"}{"'"}";
        }

        /// <summary>
        /// A custom range must have a limit expression; otherwise the build fails. The expression
        /// text is quoted as it stands, so a limit of 10 becomes '10'.
        /// </summary>
        private static string HandleCustomRange(ICustomRange custRange)
        {            
            if (custRange.LimitExpression == null)
            {
                throw new DataImporterBuildException("Limit can not be null");
            }

            return $"{"'"}{custRange.LimitExpression}{"'"}";
        }

        /// <summary>
        /// SingleObject true gives '1'; false gives '-1'.
        /// </summary>
        private static string HandleConst(IConstantRange constRange)
        {
            return constRange.SingleObject ? $"{"'"}{"1"}{"'"}" : $"{"'"}{"-1"}{"'"}";
        }

        /// <summary>
        /// Used by both the Excel and CSV branches. It maps the escaped template JSON to
        /// TemplateJSON, whereas the custom-activity path maps it to MappingTemplate on its own
        /// Java action.
        /// </summary>
        private static void SetTemplateJsonParam(IModel model, IJavaAction runtimeJavaAction, IJavaActionCallAction javaActionCall, ITemplate template)
        {
            Template templateDocument = new MxReadDocument(template).ReadDocument(true) ?? throw new DataImporterBuildException("Failed to read template document");

            string templateJson = JsonUtils.GetJson(templateDocument) ?? throw new DataImporterBuildException("Template cannot be null");
            string strTemplateJson = $"{"'"}{templateJson.Replace("'", "''")}{"'"}";
            string strTemplateKey = $"{runtimeJavaAction.QualifiedName.FullName}.TemplateJSON";
            CommonUtils.AddJavaActionParameterMapping(model, javaActionCall, model.ToQualifiedName<IJavaActionParameter>(strTemplateKey).Resolve(), strTemplateJson);
        }

        /// <summary>
        /// Matches import-XML actions the same lazy, exception-tolerant way that
        /// FindCustomActivityInMicroflow matches Excel import actions.
        /// </summary>
        private static IEnumerable<IActionActivity> FindImportMappingInMicroflow(IMicroflow aMicroflow)
        {
            return MicroflowService.GetAllMicroflowActivities(aMicroflow).OfType<IActionActivity>()
                .Where(i =>
                {
                    try
                    {
                        return i.Action is IImportXmlAction;
                    }
                    catch
                    {
                        return false;
                    }
                });
        }
    }
}
