/*
 * Walks each module and its folders recursively to find documents of a given type. For every
 * included microflow, it swaps each execute-database-query action for a Java action call and
 * copies the parameters across. Before every swap it checks that the ExternalDatabaseConnector
 * module, its version constant and five Java actions exist and are compatible. Each swap commits
 * in its own transaction, and removing the connection documents uses one transaction for all of
 * them.
 */
using Zenranix.DatabaseConnector.BuildExtension.ConsistencyErrorCheck;
using Zenranix.DatabaseConnector.BuildExtension.JavaAction;
using Zenranix.DatabaseConnector.BuildExtension.Properties;
using Zenranix.DatabaseConnector.BuildExtension.Utilities;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.Constants;
using Zenranix.StudioPro.ExtensionsAPI.Model.DatabaseConnector;
using Zenranix.StudioPro.ExtensionsAPI.Model.JavaActions;
using Zenranix.StudioPro.ExtensionsAPI.Model.Microflows;
using Zenranix.StudioPro.ExtensionsAPI.Model.Projects;
using Zenranix.StudioPro.ExtensionsAPI.Services;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Text;

namespace Zenranix.DatabaseConnector.BuildExtension
{
    [ExportAttribute(typeof(IModelGenerator))]
    public class ModelGenerator : IModelGenerator
    {
        readonly IMicroflowService microflowService;
        readonly IMicroflowExpressionService microflowExpressionService;

        [ImportingConstructor]
        public ModelGenerator(IMicroflowService aMicroflowService, IMicroflowExpressionService aMicroflowExpressionService)
        {
            this.microflowService = aMicroflowService;
            this.microflowExpressionService = aMicroflowExpressionService;
        }

        public static List<IDocument> GetAllDatabaseConnectionDocuments(IModel aModel)
        {
            // Searches from the project root and casts each match to IDocument, so the list can
            // later be passed to generic document removal.
            return GetAllDocumentsOfType<IDatabaseConnection>(aModel.Root).Cast<IDocument>().ToList();
        }

        public static IEnumerable<T> GetAllDocumentsOfType<T>(IProject aProject)
        {
            // Each module is searched as a folder base, so the private recursive overload handles
            // every module.
            return aProject.GetModules().SelectMany(GetAllDocumentsOfType<T>);
        }

        static IEnumerable<T> GetAllDocumentsOfType<T>(IFolderBase aFolderBase)
        {
            // Depth-first and lazy: documents in subfolders are yielded before this folder's own
            // documents, and OfType skips any document that is not a T.
            return aFolderBase.GetFolders()
                .SelectMany(GetAllDocumentsOfType<T>)
                .Concat(aFolderBase.GetDocuments().OfType<T>());
        }

        public void RemoveDocumentsFromModel(IModel aModel, List<IDocument> aDocuments)
        {
            // All removals share one transaction, committed only after every document has been
            // detached from its container. The cast assumes each container is a folder or module.
            using (var openTransaction = aModel.StartTransaction("Remove database connection documents"))
            {
                foreach (var document in aDocuments)
                {
                    ((IFolderBase)document.Container).RemoveDocument(document);
                }
                openTransaction.Commit();
            }
        }

        public void ReplaceAllDatabaseActivityWithJavaActions(IModel aModel, List<IDocument> allDatabaseConnectionDocuments)
        {
            foreach (var microflow in GetAllDocumentsOfType<IMicroflow>(aModel.Root))
            {
                // Excluded microflows keep their database activities unchanged.
                if (microflow.Excluded)
                {
                    continue;
                }
                ReplaceAllDatabaseActivityInMicroflow(aModel, microflow, allDatabaseConnectionDocuments);
            }
        }

        void ReplaceAllDatabaseActivityInMicroflow(IModel aModel, IMicroflow aMicroflow, List<IDocument> allDatabaseConnectionDocuments)
        {
            // ToList fixes the set of matching activities before any of their actions is replaced
            // during the loop.
            foreach (var customActivity in FindDatabaseActivityInMicroflow(aMicroflow).ToList())
            {
                UpgradeDatabaseActivityToJavaAction(aModel, customActivity, allDatabaseConnectionDocuments);
            }
        }

        IEnumerable<IActionActivity> FindDatabaseActivityInMicroflow(IMicroflow aMicroflow)
        {
            return microflowService.GetAllMicroflowActivities(aMicroflow)
                    .OfType<IActionActivity>()
                    .Where(static i =>
                    {
                        // An activity whose Action cannot be read is treated as not being a
                        // database query, instead of failing the search.
                        try
                        {
                            return i.Action is IExecuteDatabaseQueryAction;
                        }
                        catch
                        {

                            return false;
                        }
                    });
        }

        void UpgradeDatabaseActivityToJavaAction(IModel aModel, IActionActivity aCustomActivity, List<IDocument> allDatabaseConnectionDocuments)
        {
            // The check runs again for every activity, before its transaction opens. A failure
            // throws here, but activities already converted in earlier, committed transactions
            // stay converted.
            CheckPresenceOfDatabaseConnectorModuleAndJavaAction(aModel);
            // This cast holds because only activities filtered by FindDatabaseActivityInMicroflow
            // reach this method.
            var executeDatabaseQueryAction = (IExecuteDatabaseQueryAction)aCustomActivity.Action;
            using (var transaction = aModel.StartTransaction("Custom activity"))
            {
                // The original query action is kept in a local variable, so its data can still be
                // read after the activity's Action is replaced below.
                var javaAction = BuildUtils.GetJavaActionToReplace(aModel, executeDatabaseQueryAction);
                var zenranixJavaAction = aModel.Create<IJavaActionCallAction>();

                //assign javaaction
                zenranixJavaAction.JavaAction = javaAction.QualifiedName;

                //OutputVariable
                zenranixJavaAction.OutputVariableName = executeDatabaseQueryAction.OutputVariableName;
                aCustomActivity.Action = zenranixJavaAction;

                // Parameters are filled in after the new call is attached to the activity, inside
                // the same transaction, so the swap and its parameters commit together.
                var mxJavaAction =
                    new MxJavaAction(microflowExpressionService, aModel);
                mxJavaAction.SetJavaActionParameters(executeDatabaseQueryAction, aCustomActivity,
                    zenranixJavaAction, allDatabaseConnectionDocuments);
                transaction.Commit();
            }
        }

        public void CheckPresenceOfDatabaseConnectorModuleAndJavaAction(IModel aModel)
        {
            // The module is checked first, so its absence produces its own error before the
            // constant and Java actions are looked at.
            var databaseConnectorModule = aModel.ToQualifiedName<IModule>("ExternalDatabaseConnector").Resolve();
            if (databaseConnectorModule == null)
            {
                throw new PritaVexModuleException(BuildErrorMessages.DBC_Module_NotFound);
            }
            // A missing version constant throws at once via the null-coalescing throw.
            var externalDatabaseConnectorVersionConstant =
                aModel
                    .ToQualifiedName<IConstant>("ExternalDatabaseConnector.ExternalDatabaseConnectorVersion")
                    .Resolve()
                ?? throw new PritaVexModuleException(BuildErrorMessages.EDBC_MODULE_VERSION_CONSTANT_MISSING);
            // The constant's default value is used as the version of the connector module in the
            // app.
            var runtimeVersion = externalDatabaseConnectorVersionConstant.DefaultValue;

            // Only a negative comparison result is rejected; zero or positive results pass.
            if (MxVersion.CheckRuntimeModuleCompatibility(runtimeVersion) < 0)
            {
                throw new PritaVexModuleException(BuildErrorMessages.INCOMPATIBLE_VERSION);
            }

            // All five Java actions are resolved up front so every missing one can be reported
            // together.
            var ExecuteQueryJavaAction = aModel.ToQualifiedName<IJavaAction>("ExternalDatabaseConnector.ExecuteQuery").Resolve();
            var ExecuteStatementJavaAction = aModel.ToQualifiedName<IJavaAction>("ExternalDatabaseConnector.ExecuteStatement").Resolve();
            var ExecuteCallableQueryJavaAction = aModel.ToQualifiedName<IJavaAction>("ExternalDatabaseConnector.ExecuteCallableQuery").Resolve();
            var ExecuteCallableStatementJavaAction = aModel.ToQualifiedName<IJavaAction>("ExternalDatabaseConnector.ExecuteCallableStatement").Resolve();
            var ExecuteCallableJavaAction = aModel.ToQualifiedName<IJavaAction>("ExternalDatabaseConnector.ExecuteCallable").Resolve();

            // If, for example, ExecuteQuery is missing and ExecuteCallable is excluded, the
            // message ends with "ExternalDatabaseConnector.ExecuteQuery,
            // ExternalDatabaseConnector.ExecuteCallable". An excluded action counts the same as a
            // missing one.
            List<string> modulesNotFound = new List<string>();
            var message = new StringBuilder(BuildErrorMessages.DBC_Module_Corrupted_With_Missing_JavaActions);
            
            if (ExecuteQueryJavaAction == null || ExecuteQueryJavaAction.Excluded)
            {
                modulesNotFound.Add("ExternalDatabaseConnector.ExecuteQuery");
            }

            if (ExecuteStatementJavaAction == null || ExecuteStatementJavaAction.Excluded)
            {
                modulesNotFound.Add("ExternalDatabaseConnector.ExecuteStatement");
            }

            if (ExecuteCallableQueryJavaAction == null || ExecuteCallableQueryJavaAction.Excluded)
            {
                modulesNotFound.Add("ExternalDatabaseConnector.ExecuteCallableQuery");
            }

            if (ExecuteCallableStatementJavaAction == null || ExecuteCallableStatementJavaAction.Excluded)
            {
                modulesNotFound.Add("ExternalDatabaseConnector.ExecuteCallableStatement");
            }

            if (ExecuteCallableJavaAction == null || ExecuteCallableJavaAction.Excluded)
            {
                modulesNotFound.Add("ExternalDatabaseConnector.ExecuteCallable");
            }

            // The prepared message is only used when at least one action was missing; otherwise
            // the check returns normally.
            if (modulesNotFound.Count > 0)
            {
                message.Append(string.Join(", ", modulesNotFound));
                throw new PritaVexModuleException(message.ToString());
            }
        }
    }
}
