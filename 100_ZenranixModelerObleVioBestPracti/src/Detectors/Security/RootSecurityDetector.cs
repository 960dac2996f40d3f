/*
 * Gathers access-rule usages for each user role that has security checks on, then passes them to
 * every enabled sub-detector. All of this runs only when the security recommendations option is
 * given. For each role, one page visitor fills two shared usage collections from several sources:
 * navigation entry points, pages with a URL the role may open, and microflows with a URL the role
 * may run. Pages found while visiting flows are then visited as well. The sub-detectors run only
 * after every role has been visited, so they see the combined usages.
 */
namespace Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Security;

using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Security.SecuritySubDetector;
using Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Security.SecurityUsage;
using Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Security.SecurityUsage.Entity;
using Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Security.SecurityUsage.Member;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;
using Zenranix.Modeler.Utility.Profiling;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Projects;

[Service]
public class RootSecurityDetector(
    IEnumerable<ISecuritySubDetector> securitySubDetectors,
    IOptionProvider optionProvider,
    IPageSecurityUsageVisitorFactory pageSecurityUsageVisitorFactory,
    IFlowSecurityUsageVisitorFactory flowSecurityUsageVisitorFactory
    ) : IBestPracticeBotDetector
{
    /// <summary>
    /// Without the option this returns an empty list, which matches DetectRecommendations producing
    /// nothing.
    /// </summary>
    public IEnumerable<BestPractice> BestPractices =>
        optionProvider.Options.IsOptionSpecified<EnableSecurityRecommendationsOption>()
            ? securitySubDetectors.Select(s => s.BestPractice)
            : [];

    public IEnumerable<BestPracticeBotRecommendation> DetectRecommendations(BestPracticeBotContext context)
    {
        if (!optionProvider.Options.IsOptionSpecified<EnableSecurityRecommendationsOption>())
            return [];

        var project = context.Project;
        var navigation = project.GetNavigation();
        // Roles with CheckSecurity false add no usages at all.
        var userRoles = project.Security.UserRoles.Where(u => u.CheckSecurity);
        var memberCollection = new MemberSecurityUsageCollection();
        var entityCollection = new EntitySecurityUsageCollection();
        // Pages and microflows without a URL are left out of the direct sweeps. A page can still
        // be reached as a navigation entry point or as a page found in a flow.
        var pages = project.GetDocuments<Page>().Where(page => !string.IsNullOrEmpty(page.Url)).ToList();
        var microflows = project.GetDocuments<Microflow>().Where(mf => !string.IsNullOrEmpty(mf.Url)).ToList();

        using (PerformanceLogger.Measure(1000, "Collecting usages of access rules for user roles"))
        foreach (var userRole in userRoles)
        {
            // A new page visitor is made for each role, but all of them write into the same member
            // and entity collections.
            var pageVisitor = pageSecurityUsageVisitorFactory.Create(userRole, memberCollection, entityCollection);

            // Visit the navigational entry pages and microflows
            navigation.Profiles.ForEach(profile =>
            {
                switch (profile.GetEntryPoint(userRole))
                {
                    case Page page:
                        pageVisitor.Visit(page, new SecurityUsageTrace(new RestrictedToModuleRoles(userRole)).With(profile));
                        break;
                    case MicroflowBase microflow:
                        // Navigation entry microflows are visited with page access checks off.
                        // Microflows in the URL sweep below pass true.
                        var pageIdentifiers = FindAccessRuleUsagesOfUserRole(microflow, profile, false);
                        ProcessObject(pageIdentifiers, microflow);
                        break;
                }
            });

            // Visit all pages if they are accessible by the user role
            pages.ForEach(page =>
            {
                // A page is visited only when the role's identifier is among the page's allowed
                // user roles.
                if (page.GetAllowedUserRoleIds().Contains(userRole.Identifier))
                    pageVisitor.Visit(page, new SecurityUsageTrace(new RestrictedToModuleRoles(userRole)).With(page));
            });

            // Visit all microflows if they are accessible by the user role
            microflows.ForEach(mf =>
            {
                if (!mf.GetAllowedUserRoleIds().Contains(userRole.Identifier))
                    return;

                var pageIdentifiers = FindAccessRuleUsagesOfUserRole(mf, mf, true);
                ProcessObject(pageIdentifiers, mf);
            });

            // Yield IEnumerable<PageIdentifier> from flows
            IEnumerable<PageIdentifier> FindAccessRuleUsagesOfUserRole(IMicroflowBase flow, IHasContext doc, bool applyPageAccessChecks)
            {
                var trace = new SecurityUsageTrace(new RestrictedToModuleRoles(userRole))
                    .With(doc);

                // A new flow visitor is made for each flow. Its commit results go into the shared
                // collections before its found pages are returned.
                var flowSecurityUsageVisitor = flowSecurityUsageVisitorFactory.Create(flow, userRole, applyPageAccessChecks);
                flowSecurityUsageVisitor.Visit(flow, trace);

                flowSecurityUsageVisitor.PostProcessCommits(memberCollection, entityCollection);
                return flowSecurityUsageVisitor.foundPages;
            }

            // Visit the found pages using the page security usage visitor
            void ProcessObject(IEnumerable<PageIdentifier> pageIdentifiers, IHasContext container)
            {
                foreach (var pageIdentifier in pageIdentifiers)
                {
                    // Identifiers that do not resolve from the given container are skipped without
                    // error.
                    if (pageIdentifier.Resolve(container) is not {} page) continue;
                    // The trace records the flow's document first and then the page, so each usage
                    // shows the route by which it was reached.
                    var trace = new SecurityUsageTrace(new RestrictedToModuleRoles(userRole))
                        .With(container)
                        .With(page);
                    pageVisitor.Visit(page, trace);
                }
            }
        }


        var securityBotContext = new SecurityBotContext(context);
        // Only sub-detectors enabled in the context run. The ToList call runs them all right away
        // instead of deferring the work.
        return securitySubDetectors
            .Where(sd => context.IsEnabled(sd.BestPractice))
            .SelectMany(sd => sd.DetectRecommendations(securityBotContext, memberCollection, entityCollection))
           .ToList();
    }
}
