/*
 * Adds one user-library jar to the bill of materials as a CycloneDX library component. Problems
 * reading the jar's manifest or hashing the file are logged, and the component is still added.
 */
using System.Collections.Generic;
using System.IO;
using CycloneDX.Models;
using Zenranix.Governance.CycloneDX;
using Zenranix.Modeler.Governance.Java.Jar;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;

namespace Zenranix.Modeler.Governance.Java.Scanners
{
    internal partial class UserLibScanner
    {
        /// <summary>
        /// A jar becomes a library component named by its package name, identified by its package
        /// url, with the SHA-256 of the file; vendor, description and licence come from its
        /// manifest when it can be read.
        /// </summary>
        private void AddJar(Bom bom, JarFile jar)
        {
            string vendor = null;
            string description = null;
            string license = null;
            var manifest = jar.GetManifest();
            if (manifest.Successful)
            {
                // The implementation vendor is used only when the bundle vendor has no value.
                vendor = manifest.Value.BundleVendor.HasValue
                    ? manifest.Value.BundleVendor.Value
                    : manifest.Value.ImplementationVendor.ValueOrDefault();
                description = manifest.Value.BundleDescription.ValueOrDefault();
                license = manifest.Value.BundleLicense.ValueOrDefault();
            }
            else
            {
                // With an unreadable manifest, vendor, description and licence all stay null, and
                // the component is still created.
                logger.Warn($"Could not read the manifest of jar '{jar.Name}': {manifest.ErrorMessage}");
            }

            List<Hash> hashes;
            try
            {
                // Only a SHA-256 hash is requested.
                hashes = Checksum.GetFileHashes(new[] { Hash.HashAlgorithm.SHA_256 }, jar.FullName);
            }
            catch (IOException e)
            {
                // Only IOException is caught here; the component is then added without any hashes.
                logger.Warn($"Could not compute the hash of jar '{jar.Name}': {e.Message}");
                hashes = new List<Hash>();
            }

            var component = SbomUtils.CreateComponent(
                jar.PackageName,
                vendor,
                vendor,
                string.Empty,
                description,
                jar.Version,
                Component.Classification.Library,
                hashes,
                jar.PackageUrl.ToString());

            // The licence is attached by name as a single LicenseChoice, and only when it is
            // non-empty.
            if (!string.IsNullOrEmpty(license))
            {
                component.Licenses = new List<LicenseChoice> { new LicenseChoice { License = new License { Name = license } } };
            }

            // Nothing checks for duplicates, so adding the same jar twice gives two components.
            bom.Components.Add(component);
        }
    }
}
