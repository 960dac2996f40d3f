/*
 * Shared helpers for the business events extension: name formatting, checks that the app holds a
 * supported BusinessEvents module, and classification of business event services. The version
 * check reads a folder in the module whose name starts with "__Version", parses the text after the
 * space as a semantic version, and checks it against a lower bound of 3.0.0 and an upper bound of
 * 4.0.0. ValidBusinessEventsModuleAndVersion turns failures of that check into an information
 * message box and a false result. The service helpers tell a service that holds its own definition
 * apart from one imported from a document.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Eto.Forms;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.BusinessEvents;
using Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels;
using Zenranix.StudioPro.ExtensionsAPI.Model.Projects;

namespace Zenranix.BusinessEvents.ZenranixBuildExtension
{
    public static class Utils
    {
        public const string AnalyticsEventPrefix = "DNL_CONNECTOR_DB_";
        public const string PublishOperationType = "publish";
        public const string SubscribeOperationType = "subscribe";
        /// <summary>
        /// Only the first character is upper-cased, so "order" becomes "Order"; null and "" come
        /// back unchanged.
        /// </summary>
        public static string FirstCharToUpper(this string input) =>
            !string.IsNullOrEmpty(input) ? input[0].ToString().ToUpper() + input[1..] : input;
        /// <summary>
        /// Each run of whitespace becomes a single underscore, so "New  Order\tCreated" becomes
        /// "New_Order_Created".
        /// </summary>
        public static string ReplaceWhitespacesWithUnderscores(this string input) =>
            !string.IsNullOrEmpty(input) ? Regex.Replace(input, @"\s+", "_") : input;
        public static void ShowBusinessEventsModuleException(BusinessEventsModuleException e)
        {
            MessageBox.Show(e.Message, "Information", MessageBoxType.Information);
        }
        /// <summary>
        /// Only BusinessEventsModuleException is caught; any other exception from the checks
        /// propagates to the caller.
        /// </summary>
        public static bool ValidBusinessEventsModuleAndVersion(IModel model)
        {
            try
            {
                AssertBusinessEventsModuleAndVersion(model);

                return true; //checks succeeded
            }
            catch (BusinessEventsModuleException e)
            {
                ShowBusinessEventsModuleException(e);
            }

            return false;
        }
        public static string ConcatenateEventNamePrefixAndBusinessEvent(string eventNamePrefix, string eventName)
        {
            // ("Sales", "OrderCreated") gives "Sales.OrderCreated"; a null or empty prefix returns
            // the event name unchanged.
            return string.IsNullOrEmpty(eventNamePrefix) ? eventName : eventNamePrefix + "." + eventName;
        }

        public static IDomainModel GetDomainModelOfEntity(IProject project, IEntity entity)
        {
            // The module is the part of the qualified name before the first dot, so "Sales.Order"
            // gives "Sales"; the result is null when no module has that name.
            var entityModule = entity.QualifiedName.FullName.Split('.').FirstOrDefault();
            var foundModule = project.GetModules().FirstOrDefault(m => m.Name == entityModule);
            var domainModel = foundModule?.DomainModel;
            return domainModel;
        }

        public static IModule AssertBusinessEventsModule(IModel model)
        {
            var module = model.ToQualifiedName<IModule>("BusinessEvents").Resolve();

            if (module == null)
            {
                throw new BusinessEventsModuleException("We couldn't find the Zenranix Business Events module in your app. Please click the shopping cart icon on the upper right of Studio Pro and download it from the Zenranix Marketplace.");
            }
            return module;
        }
        public static void AssertBusinessEventsModuleAndVersion(IModel model)
        {
            var module = AssertBusinessEventsModule(model);

            // Only the first folder whose name starts with "__Version" is considered.
            var versionFolder = module.GetFolders().FirstOrDefault(i => i.Name.StartsWith("__Version"));
            if (versionFolder == null)
            {
                throw new BusinessEventsModuleException("BusinessEvents module version folder not found");
            }
            // The bare "__Version" name is accepted without any version comparison.
            if (versionFolder.Name == "__Version")
            {
                //Oldest supported version at the moment
                return;
            }
            // The expected form is "__Version 3.2.1"; splitting on single spaces must give exactly
            // two parts, so a double space or extra words count as corrupt.
            var versionFolderSplit = versionFolder.Name.Split(' ');
            if (versionFolderSplit.Length != 2)
            {
                throw new BusinessEventsModuleException("BusinessEvents module version folder name corrupt");
            }
            SemanticVersion bemVersion;
            try
            {
                // Any parse failure, for example "__Version abc", is rethrown as the corrupt-name
                // error.
                bemVersion = new SemanticVersion(versionFolderSplit[1]);
            }
            catch
            {
                throw new BusinessEventsModuleException("BusinessEvents module version folder name corrupt");
            }
            // The two bounds are checked in turn, each with its own message saying whether the
            // module or Studio Pro needs updating.
            if (!bemVersion.IsAtLeast(new SemanticVersion("3.0.0")))
            {
                throw new BusinessEventsModuleException($"Version {versionFolderSplit[1]} of the BusinessEvents module is not supported in this version of StudioPro, please upgrade the BusinessEvents module.");
            }
            if (!bemVersion.IsSmallerThen(new SemanticVersion("4.0.0")))
            {
                throw new BusinessEventsModuleException($"This version of StudioPro doesn't support the version {versionFolderSplit[1]} of the BusinessEvents module, please update to a newer version of StudioPro.");
            }
        }
        public static bool IsOwnerOfDefinition(this IBusinessEventService service)
        {
            // A set Definition alone decides ownership, whatever Document holds.
            return service.Definition != null;
        }
        public static bool IsImportFlow(this IBusinessEventService service)
        {
            // Import flow means Document is non-empty; a service can also be an owner at the same
            // time, and GetEventOperations then treats it as owner.
            return !string.IsNullOrEmpty(service.Document);
        }
        public static IEnumerable<string> AllEventNamesOfSubscribeOperations(this IBusinessEventService businessEventService)
        {
            // The operation text must equal "subscribe" exactly, so implementations marked
            // "Subscribe" or "receive" are not listed here.
            return businessEventService.GetOperationImplementations().Where(i => i.Operation == SubscribeOperationType).Select(i => i.MessageName);
        }
        public static string PrefixOfEventNameWithPrefix(string eventNameWithPrefix)
        {
            var splittedEventName = eventNameWithPrefix.Split('.');
            // "Sales.OrderCreated" gives "Sales", "A.B.C" gives "A", and a name without a dot
            // gives "".
            return splittedEventName.Length <= 1 ? "" : splittedEventName[0];
        }

        public static string GetEntityNamePrefix(OperationAbstraction.OperationAction operationAction)
        {
            // Publish maps to "PBE_" and Subscribe to "CBE_"; any other value gives an empty
            // prefix.
            return operationAction switch
            {
                OperationAbstraction.OperationAction.Publish => "PBE_",
                OperationAbstraction.OperationAction.Subscribe => "CBE_",
                _ => "",
            };
        }
    }
}
