/*
 * Before each build, rewrites every database query activity in the model's microflows into a Java
 * action call and then removes the database connection documents. It does this in three steps:
 * collect the documents, rewrite the activities, remove the documents.
 */
using System.ComponentModel.Composition;
using Zenranix.DatabaseConnector.BuildExtension.ConsistencyErrorCheck;
using Zenranix.DatabaseConnector.BuildExtension.JavaAction;
using Zenranix.DatabaseConnector.BuildExtension.Properties;
using Zenranix.DatabaseConnector.BuildExtension.Utilities;
using Zenranix.StudioPro.ExtensionsAPI.Build;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.Constants;
using Zenranix.StudioPro.ExtensionsAPI.Model.DatabaseConnector;
using Zenranix.StudioPro.ExtensionsAPI.Model.JavaActions;
using Zenranix.StudioPro.ExtensionsAPI.Model.Microflows;
using Zenranix.StudioPro.ExtensionsAPI.Model.Projects;
using Zenranix.StudioPro.ExtensionsAPI.Services;

namespace Zenranix.DatabaseConnector.BuildExtension
{
    [ExportAttribute(typeof(Zenranix.StudioPro.ExtensionsAPI.Build.BuildExtension))]
    public class DatabaseConnectorBuildProvider : Zenranix.StudioPro.ExtensionsAPI.Build.BuildExtension
    {
        readonly IModelGenerator modelGenerator;

        readonly IMicroflowService microflowService;

        [ImportingConstructor]
        public DatabaseConnectorBuildProvider(IModelGenerator modelGenerator, IMicroflowService aMicroflowService)
        {
            this.modelGenerator = modelGenerator;
            this.microflowService = aMicroflowService;
        }

        /// <summary>
        /// The connection list is gathered once and passed to both later steps, so the same
        /// documents that the rewrite receives are the ones removed.
        /// </summary>
        public override object? ProcessModelBeforeBuild(IModel model)
        {
            var allDatabaseconnectionDocuments = ModelGenerator.GetAllDatabaseConnectionDocuments(model);
            // The rewrite runs before removal because it is handed the connection documents, so
            // they stay in the model until every activity has been converted.
            modelGenerator.ReplaceAllDatabaseActivityWithJavaActions(model, allDatabaseconnectionDocuments);
            // Removal happens only if the rewrite returned without throwing, since an exception
            // from the module checks ends this method first.
            modelGenerator.RemoveDocumentsFromModel(model, allDatabaseconnectionDocuments);
            return null;
        }
    }
}
