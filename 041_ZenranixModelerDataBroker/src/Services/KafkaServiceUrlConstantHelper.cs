/*
 * Creates a module constant for a Kafka service's broker URL and stores its identifier as the
 * service's BrokerUrlId. One overload registers the work as a named task action to run later, the
 * other does it at once and returns the constant. Both add the constant to the service's module
 * first and then assign it; only ConsumedKafkaService and PublishedKafkaService are accepted, and
 * any other document type throws.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Constants;
using Zenranix.Modeler.DataBroker.Utils;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.DataBroker.Services
{
    public static class KafkaServiceUrlConstantHelper
    {
        public static void CreateAndAssignConstant(TaskRegistry taskRegistry, IDocument serviceDocument, string documentName)
        {
            taskRegistry.RegisterAction("Add new Broker Url Constant", delegate
            {
                // Inside the action, the constant is added to the module before the update opens,
                // and only the assignment runs in the UpdateDocument delegate.
                IUpdater updater = DIContainer.ServiceLocator.Resolve<IUpdaterFactory>().Create(serviceDocument.GetProject());
                Constant constant = CreateConstant(serviceDocument.GetModule(), documentName);
                updater.UpdateDocument(serviceDocument, "Add Broker Url Constant", delegate
                {
                    AssignBrokerUrlId(serviceDocument, constant.Identifier);
                });
            });
        }

        public static Constant CreateAndAssignConstant(IDocument serviceDocument, string documentName)
        {
            Constant constant = CreateConstant(serviceDocument.GetModule(), documentName);
            AssignBrokerUrlId(serviceDocument, constant.Identifier);
            return constant;
        }

        private static void AssignBrokerUrlId(IDocument serviceDocument, ConstantIdentifier constantIdentifier)
        {
            if (serviceDocument is ConsumedKafkaService cs)
                cs.BrokerUrlId = constantIdentifier;
            else if (serviceDocument is PublishedKafkaService ps)
                ps.BrokerUrlId = constantIdentifier;
            else throw new Exception("Unsupported document type, cannot assign constant identifier as broker url identifier.");
        }

        private static Constant CreateConstant(Core.IModule module, string serviceName, string defaultValue = null)
        {
            // The name is documentName plus _Location, with invalid characters replaced and made
            // unique in the module, e.g. Orders gives Orders_Location unless that name is already
            // taken.
            var constantName = MetamodelUtils.GetValidUniqueName<ConstantDocumentType>(serviceName + "_Location", module);

            // Neither public overload passes defaultValue, so the constant starts with a null
            // DefaultValue.
            var constant = new Constant(module, constantName)
            {
                DefaultValue = defaultValue
            };

            module.AddDocument(constant);
            return constant;
        }
    }
}
