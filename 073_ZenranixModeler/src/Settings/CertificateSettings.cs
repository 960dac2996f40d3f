/*
 * Holds the project's list of certificates and presents it as a Certificates tab in the project
 * settings dialog. CertificateSettingsPartProvider creates the data part for a project's settings.
 * CertificateSettingsUIPartProvider builds a CertificatesUIPart over
 * projectSettings.CertificateSettings. That UI part adds the tab, then fills it with a grid whose
 * buttons import, view and remove entries directly in the shared certificates list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Grids;
using Zenranix.Modeler.Controls.Grids;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Settings
{
    [ModelClass("Settings", "CertificateSettings", SdkName = "Settings$CertificateSettings")]
    public sealed class CertificateSettings : ProjectSettingsPart, ICertificateSettings
    {
        /// <summary>
        /// Undo-aware list owned by this part; Certificates hands out this same list, so grid
        /// deletes and imports change it in place.
        /// </summary>
        private readonly UndoAwareList<ICertificate> certificates;

        public CertificateSettings(IProjectSettings container)
            : base(container)
        {
            certificates = new UndoAwareList<ICertificate>(this);
        }

        [ModelProperty("Certificates", RetentionType.Default, SdkName = "certificates", Mergeable = true)]
        public IList<ICertificate> Certificates => certificates;
    }

    [Service]
    internal class CertificateSettingsPartProvider : IProjectSettingsPartProvider
    {
        /// <summary>
        /// Each call creates a new CertificateSettings for the given project settings.
        /// </summary>
        public IProjectSettingsPart CreatePart(IProjectSettings container)
        {
            return new CertificateSettings(container);
        }
    }

    [Service]
    internal class CertificateSettingsUIPartProvider : ProjectSettingsUIPartProviderBase
    {
        public override double Weight => 5;

        public override IProjectSettingsUIPart CreateUIPart(IProjectSettings projectSettings)
        {
            return new CertificatesUIPart(projectSettings.CertificateSettings);
        }
    }

    internal class CertificatesUIPart : IProjectSettingsUIPart
    {
        private const string TAB_NAME = "Certificates";
        private readonly ICertificateSettings certificateSettings;

        /// <summary>
        /// Rejects a null settings part up front so the grid callbacks never dereference null
        /// later.
        /// </summary>
        public CertificatesUIPart([NotNull]ICertificateSettings certificateSettings)
        {
            if (certificateSettings == null)
            {
                throw new ArgumentNullException("certificateSettings");
            }
            this.certificateSettings = certificateSettings;
        }

        public void CollectTabs(ITabCollection tabs)
        {
            tabs.AddTab(TAB_NAME, 5);
        }

        public void CollectControls(string tabName, IGroup grp)
        {
            // Called per tab name; only the Certificates tab gets controls, and any other name
            // returns without adding anything.
            if (tabName != TAB_NAME)
            {
                return;
            }

            grp.AddLabel("Certificates are used to connect to web services over HTTPS. Certificates you add here are only used when running locally from Zenranix Studio Pro or from Eclipse.");
            // The grid reads Certificates through a delegate, so it sees the current list rather
            // than a snapshot taken here.
            grp.AddGrid(TAB_NAME, () => certificateSettings.Certificates, InitCertificatesGrid, 160)
                .Resizable();
        }

        /// <summary>
        /// Import adds entries through ImportCertificates, View details opens the system
        /// certificate viewer for the selected entry, and Delete removes it from the list; every
        /// column reads a Certificate property, which decodes the stored bytes on first access.
        /// </summary>
        private void InitCertificatesGrid(IEtoGridConfig<ICertificate> config)
        {
            config.AddToolAddManyButton(ImportCertificates)
                .Caption("Import...");
            config.AddToolEditButton(c => c.DisplayCertificate(), "Edit", null)
                .Caption("View details...");
            config.AddToolDeleteButton(c => certificateSettings.Certificates.Remove(c));
            config.AddTextColumn("Type", 10, c => c.Type.ToString());
            config.AddTextColumn("Issuer", 10, c => c.Issuer);
            config.AddTextColumn("Subject", 10, c => c.Subject);
            config.AddTextColumn("Valid", 10, c => c.ValidPeriod);
        }

        /// <summary>
        /// ToList runs the deferred import once, so the objects added to the list are the same ones
        /// returned to the grid as newly added.
        /// </summary>
        private IEnumerable<Certificate> ImportCertificates()
        {
            List<Certificate> importedCertificates = Certificate.OpenWithDialog(certificateSettings).ToList();
            foreach (var certificate in importedCertificates)
            {
                certificateSettings.Certificates.Add(certificate);
            }
            return importedCertificates;
        }

        /// <summary>
        /// Always allows the commit, since imports and deletes were already applied to the list
        /// when they happened.
        /// </summary>
        public bool BeforeCommit()
        {
            return true;
        }
    }
}
