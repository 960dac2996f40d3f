/*
 * Drives the export of the security overview. It asks for a target file, reads user roles,
 * modules, documents and entity access rules from ISecurityReportService, and passes one entry per
 * item to an IExportFormat, which is then written to disk. Call OpenFileDialog to pick and clear
 * the file, or pass a path to SaveToFile. Then run the Export methods to fill the format. Call
 * SaveToFile last, since it both writes and disposes the format. Each Export method reports
 * progress through IProgressInfo and returns quietly on cancellation, keeping whatever entries it
 * already added.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Common.Util;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Common;
using System.Buffers;

namespace Zenranix.Modeler.WebUI.SecurityOverview;

public class SecurityReportExport
{
    private IDialogs dialogs;
    private ISecurityReportService securityReportService;
    /// <summary>
    /// Receives every entry; SaveToFile disposes it after writing, so it must be the final call.
    /// </summary>
    private IExportFormat securityReport;

    /// <summary>
    /// Empty until OpenFileDialog succeeds; SaveToFile falls back to it when no path is passed.
    /// </summary>
    private string fileName;
    public SecurityReportExport(IDialogs dialogs, ISecurityReportService securityReportService, IExportFormat workbook)
    {
        this.dialogs = dialogs;
        this.securityReportService = securityReportService;
        this.securityReport = workbook;

        fileName = "";
    }

    public bool OpenFileDialog()
    {
        fileName = dialogs.SaveFile("Export Security Overview", "Excel OpenXML files (*.xlsx)|*.xlsx", string.Empty);
        // Covers both a null and an empty result, for example when the dialog is cancelled.
        if (string.IsNullOrEmpty(fileName))
        {
            return false;
        }

        try
        {
            // Deleting now detects a file locked by another program before any work is done;
            // File.Delete does nothing when the file is absent. Only IOException is caught here,
            // so other exceptions propagate.
            File.Delete(fileName);
        }
        catch (IOException x)
        {
            dialogs?.Info(Localizations.I18n("The file '{0}' could not be overwritten, probably because it is open in another application (e.g. Excel).", fileName), x);
            return false;
        }
        return true;
    }

    public void SaveToFile(string outputFile = null)
    {
        // An explicit path wins over fileName, but only a null one falls back: passing "" throws
        // even when fileName is set.
        if (string.IsNullOrEmpty(outputFile ?? fileName))
        {
            throw new System.Exception("No file provided to save security export to");
        }
        // FileMode.Create creates the file or truncates it, and the using declaration closes it
        // after Write.
        using var fs = new FileStream(outputFile ?? fileName, FileMode.Create);
        securityReport.Write(fs);
        securityReport.Dispose();
    }

    public void ExportModuleRoleData(IProgressInfo info)
    {
        // Materialized so Count can serve as the progress total.
        var userRoles = securityReportService.GetUserRoles().ToList();

        var (anonymousUserRole, adminUserRoles) = securityReportService.GetAnonymousAndAdminUserRoles();

        // Despite its name this is the total. Progress is reported before each role, so three
        // roles report 0/3, 1/3 and 2/3.
        var progressIncrement = userRoles.Count;
        var progress = 0;
        foreach (var userRole in userRoles)
        {
            if (info.IsCancellationRequested)
            {
                return;
            }
            info.ReportMessage(Localizations.I18n("Exporting user role ") + userRole.Name.Quote() + "...");
            info.ReportProgress(progress, progressIncrement);

            securityReport.Add(new ModuleRoleExportEntry
            {
                UserRole = userRole.Name,
                ModuleRoles = userRole.ModuleRoleIds.Select((mr) => (mr.FullName.Split('.').FirstOrDefault(), mr.Name)),
                IsAnonymousRole = anonymousUserRole == userRole.Name,
                IsAdminRole = adminUserRoles.Contains(userRole.Name)
            });
            ++progress;
        }
    }

    public void ExportDocumentAccessData(IProgressInfo info)
    {
        var modules = securityReportService.GetModules().ToList();
        var (anonymousUserRole, adminUserRoles) = securityReportService.GetAnonymousAndAdminUserRoles();

        var progress = 0;
        var progressIncrement = modules.Count;
        foreach (var module in modules)
        {
            var moduleName = module.Name;
            info.ReportMessage(Localizations.I18n("Exporting document access for module {0}...", moduleName.Quote()));
            info.ReportProgress(progress, progressIncrement);
            // Here the check comes after the progress report, unlike the per-role loop above.
            if (info.IsCancellationRequested)
            {
                return;
            }

            foreach (var doc in securityReportService.GetAccessibleDocuments(module,
                         document => document is Page or Nanoflow or Microflow))
            {
                securityReport.Add(new DocumentExportEntry
                {
                    DocumentType = doc.Type,
                    UserRoles = doc.UserRoles.Select(u => (u, anonymousUserRole == u, adminUserRoles.Contains(u))),
                    Module = moduleName,
                    DocumentName = doc.Name
                });
            }
            ++progress;
        }
    }

    public void ExportEntityAccessData(IProgressInfo info)
    {
        var modules = securityReportService.GetModules().ToList();
        var (anonymousUserRole, adminUserRoles) = securityReportService.GetAnonymousAndAdminUserRoles();
        var progress = 0;
        var progressIncrement = modules.Count;
        // Labels are localized once, outside the loops, instead of once per member.
        var readWriteLabel = Localizations.I18n("ReadWrite").ToString();
        var readOnlyLabel = Localizations.I18n("ReadOnly").ToString();
        var noneLabel = Localizations.I18n("None").ToString();
        foreach (var module in modules)
        {
            info.ReportMessage(Localizations.I18n("Exporting entity access for module {0}...", module.Name.Quote()));
            info.ReportProgress(progress, progressIncrement);

            foreach (var entity in securityReportService.GetEntitiesAccessRules(module, null))
            {
                // Keyed by member Id; ToDictionary throws ArgumentException if two members share
                // an Id.
                var members = entity.Members.ToDictionary(m => m.Id, m => m);
                foreach (var accessRule in entity.AccessRules)
                {
                    // Cancellation is checked per access rule, the finest grain of the three
                    // exports.
                    if (info.IsCancellationRequested)
                    {
                        return;
                    }
                    securityReport.Add(new EntityExportEntry
                    {
                        UserRole = accessRule.UserRole,
                        Module = entity.Module,
                        Entity = entity.Name,
                        Members = accessRule.MemberAccess.Where(m => members.ContainsKey(m.MemberId)).Where(m => m.HasRead || m.HasWrite).Select(m =>
                        {
                            var member = members[m.MemberId];

                            return new MemberExportEntry
                            {
                                Kind = member.Kind.UpperCaseFirst(),
                                Type = member.Type,
                                MemberName = member.Name.Split(' ').First(),
                                Access = m.HasWrite ? readWriteLabel : (m.HasRead ? readOnlyLabel : noneLabel),
                            };
                        }),
                        CanCreate = accessRule.AllowCreate,
                        CanDelete = accessRule.AllowDelete,
                        XPath = accessRule.XPathConstraint,
                        XPathCaption = accessRule.XPathCaption,
                        IsAnonymousRole = anonymousUserRole == accessRule.UserRole,
                        IsAdminRole = adminUserRoles.Contains(accessRule.UserRole)
                    });
                }
            }
            // Progress advances once per module, however many rules it holds.
            ++progress;
        }
    }
}
