/*
 * Opens package archives and reads their package.xml descriptor. Any failure while opening an
 * archive is rethrown as BadZipFileException. ReadPackageXml first streams the descriptor through
 * a validating reader built from three embedded schemas and collects every validation error. Only
 * if there are none does it open the entry again and deserialize it into PackageXml. Missing
 * entries and unreadable XML become PackageException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Ionic.Zip;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Packages.Xml;
using Zenranix.Modeler.Properties;

namespace Zenranix.Modeler.Packages
{
    [Service]
    public class PackageImporter : IPackageImporter
    {
        public ZipFile ReadZipFile(string packageFilePath)
        {
            try
            {
                return ZipFile.Read(packageFilePath);
            }
            catch (Exception e)
            {
                throw new BadZipFileException(string.Format("The file '{0}' is not a valid ZIP file.", packageFilePath), e);
            }
        }

        public ZipFile ReadZipFile(Stream packageStream)
        {
            try
            {
                return ZipFile.Read(packageStream);
            }
            catch (Exception e)
            {
                throw new BadZipFileException("Reading the ZIP file failed.", e);
            }
        }

        public PackageXml ReadPackageXml(ZipFile zipFile)
        {
            // Validation errors are reported together, one per line, after a fixed header.
            List<string> list = ValidateXmlFile(zipFile, Package.PACKAGE_XML_FILE_NAME, Resources.package_xsd,
                Resources.modeler_project_xsd, Resources.client_module_xsd);
            if (list.Count > 0)
            {
                throw new PackageException("Package XML file '" + Package.PACKAGE_XML_FILE_NAME + "' does not conform to the XML schema:" +
                                           Environment.NewLine + list.Separated(Environment.NewLine));
            }
            return ReadXmlFile<PackageXml>(zipFile, Package.PACKAGE_XML_FILE_NAME);
        }

        public PackageMetadata GetPackageMetadata(PackageXml packageXml)
        {
            MetadataXml metadata = packageXml.Metadata;
            if (metadata == null)
            {
                // A descriptor without a metadata element yields the shared empty instance, whose
                // IsEmpty is true.
                return PackageMetadata.Empty;
            }
            return new PackageMetadata(metadata.Id, metadata.Name, metadata.Version, metadata.Description);
        }

        /// <summary>
        /// Reads the whole entry once just to drive validation; the returned list is empty when the
        /// file conforms.
        /// </summary>
        private static List<string> ValidateXmlFile(ZipFile zipFile, string pathInZip, params string[] xsds)
        {
            List<string> messages = new List<string>();
            ZipEntry zipEntry = GetZipEntry(zipFile, pathInZip);
            XmlReaderSettings xmlReaderSettings = new XmlReaderSettings();
            // Each schema text is parsed into one shared set, so the document is checked against
            // all three together.
            xmlReaderSettings.ValidationType = System.Xml.ValidationType.Schema;
            foreach (string content in xsds)
            {
                xmlReaderSettings.Schemas.Add(XmlSchema.Read(new StringReader(content), null));
            }
            xmlReaderSettings.ValidationEventHandler += delegate(object s, ValidationEventArgs e)
            {
                // Warnings are ignored and only errors are collected; with a handler attached,
                // validation problems arrive here instead of being thrown.
                if (e.Severity == XmlSeverityType.Error)
                {
                    messages.Add(e.Message);
                }
            };
            try
            {
                using (XmlReader xmlReader = XmlReader.Create(zipEntry.OpenReader(), xmlReaderSettings))
                {
                    // The loop body is empty because reading to the end is what makes the reader
                    // validate every node.
                    while (xmlReader.Read())
                    {
                    }
                }
            }
            catch (Exception e2)
            {
                // Malformed XML or an unreadable entry lands here.
                throw new PackageException("Could not read XML file '" + pathInZip + "'.", e2);
            }
            return messages;
        }

        private static TRoot ReadXmlFile<TRoot>(ZipFile zipFile, string pathInZip)
        {
            ZipEntry zipEntry = GetZipEntry(zipFile, pathInZip);
            try
            {
                // The entry is opened a second time because the validation pass consumed the first
                // stream; this stream passes through StreamUtil.FilterNewLines before
                // XmlSerializer reads it.
                Stream stream = StreamUtil.FilterNewLines(zipEntry.OpenReader());
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(TRoot));
                return (TRoot)xmlSerializer.Deserialize(stream);
            }
            catch (Exception e)
            {
                throw new PackageException("Could not read XML file '" + pathInZip + "'.", e);
            }
        }

        private static ZipEntry GetZipEntry(ZipFile zipFile, string pathInZip)
        {
            // Looked up by exact path; a missing entry becomes a PackageException naming the path.
            ZipEntry zipEntry = zipFile[pathInZip];
            if (zipEntry == null)
            {
                throw new PackageException("File '" + pathInZip + "' not found.");
            }
            return zipEntry;
        }
    }
}
