/*
 * Gathers the usages that each changed document makes, resolves each one, and records a problem
 * for any usage that cannot be resolved or that the protected-module validation rejects. Documents
 * go through a non-parallel changed-documents processor. Its callback returns the usage
 * identifiers alongside a tuple of the document, its usages and its problems. Check copies the
 * usages and problems of each result into the shared collection. It then interrupts the project
 * check if the collection holds any error, including errors from checks that ran earlier.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Zenranix.Modeler.AppStoreConnector;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.ProtectedModules;
using Zenranix.Modeler.Projects.Changes;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Projects.Checks
{
    [Service]
    class UsageCheck : IProjectCheck
    {
        private IProtectedModuleUsageValidation protectedModuleUsageValidation;
        private IUsagesProvider usagesProvider;

        private readonly ChangedDocumentsProcessor<(IDocument, IList<Usage>, IList<Problem>)> processor;
        
        public UsageCheck(IProtectedModuleUsageValidation protectedModuleUsageValidation,
            IUsagesProvider usagesProvider)
        {
            this.protectedModuleUsageValidation = protectedModuleUsageValidation;
            this.usagesProvider = usagesProvider;
            
            processor = new ChangedDocumentsProcessor<(IDocument, IList<Usage>, IList<Problem>)>(parallel: false);
        }

        public int Weight => 0;

        public void Check(IProject project, ProjectChanges changes, IProblems problems, CancellationToken cancellationToken)
        {
            foreach (var result in
                processor.ProcessChangedDocuments(project, changes, doc => CheckDocumentUsages(doc, cancellationToken)))
            {
                // Usages are registered only for documents that have some, while problems are
                // added for every result, even when the list is empty.
                if (result.Item2.Any())
                    problems.AddUsages(result.Item1, result.Item2);
                problems.AddProblems(result.Item3);
            }
            
            // if errors found, interrupt by throwing exception. Will be caught by ProjectChecker.
            if (problems.HasErrors)
            {
                throw new ProjectChecker.ProjectCheckInterruptException();
            }
        }

        public void OnProjectClosed()
        {
            processor.CleanUp();
        }
        
        private (IEnumerable<IIdentifier>, (IDocument, IList<Usage>, IList<Problem>)) CheckDocumentUsages(IDocument document, CancellationToken cancellationToken)
        {
            var usages = usagesProvider.GetAllUsagesFrom(document, false).ToList();
 
            var usageProblems = GetProblems(usages, cancellationToken);
            
            // Identifiers of all usages are returned, including the owner and changed-by ones that
            // GetProblems skips.
            return (usages.Select(u => u.Identifier),
                (document, usages, usageProblems));
        }
        
        private List<Problem> GetProblems(List<Usage> usages,
            CancellationToken cancellationToken)
        {
            var problems = new List<Problem>();
            //IGNORE: owner, changed by.
            foreach (var usage in usages.Where(usage => !usage.Identifier.Equals(SystemModule.OwnerId) && 
                                                       !usage.Identifier.Equals(SystemModule.ChangedById)))
            {
                cancellationToken.ThrowIfCancellationRequested();
                // Resolution goes through the shared ResolveCache, which ProjectChecker has scoped
                // to the project for the whole run.
                var resolvedUsage = ResolveCache.Instance.ResolveUntyped(usage.Identifier, usage.Origin);

                if (resolvedUsage.Failed)
                {
                    // A failed resolve becomes an error placed at the usage's origin and property
                    // name, naming the expected type, the identifier and the resolve error
                    // message.
                    var type = Description.Type(usage.Identifier.ResolvedType, true);
                    var problem = new Problem(ProblemSeverity.Error,
                        ProblemDescriptions.CE1613__SELECTED__USAGE_CHECK(type, usage.Identifier.ToString(),
                            resolvedUsage.ErrorMessage));
                    problem.AtProperty(usage.Origin, usage.PropertyName);
                    problems.Add(problem);
                }
                else
                {
                    // A resolved target may still be rejected by the protected-module validation,
                    // which yields at most one problem per usage.
                    var result = protectedModuleUsageValidation.ValidateUsage(usage.Origin, usage.PropertyName, resolvedUsage.Value);
                    if (result.HasValue)
                    {
                        problems.Add(result.Value);
                    }
                }
            }
            return problems;
        }
    }
}
