/*
 * Defines the XML shapes of a package manifest for XmlSerializer: a package root with metadata and
 * optional modeler project and client module sections, each in its own namespace. The strings in
 * the attributes are the format that is read and written. Properties can be renamed freely, but
 * changing an attribute string changes the format.
 */
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Packages.Xml
{
    /// <summary>
    /// This type also works as a standalone root, and PackageXml repeats the same namespace on its
    /// element.
    /// </summary>
    [XmlRoot("clientModule", Namespace = "http://www.zenranix.com/clientModule/1.0/")]
    public class ClientModuleXml
    {
        [XmlAttribute("name")]
        public string Name { get; set; }
        [XmlAttribute("version")]
        public string Version { get; set; }
        [XmlElement("widgetFiles")]
        public WidgetFilesXml WidgetFiles { get; set; }
        [XmlElement("files")]
        public FilesXml Files { get; set; }
    }

    public class WidgetFilesXml
    {
        /// <summary>
        /// XmlElement on an array produces flat, repeated widgetFile children directly inside
        /// widgetFiles, with no extra wrapper element.
        /// </summary>
        [XmlElement("widgetFile")]
        public WidgetFileXml[] WidgetFiles { get; set; }
    }

    public class WidgetFileXml
    {
        [XmlAttribute("path")]
        public string Path { get; set; }
    }

    public class FilesXml
    {
        [XmlElement("file")]
        public FileXml[] Files { get; set; }
    }

    public class FileXml
    {
        [XmlAttribute("path")]
        public string Path { get; set; }
    }

    /// <summary>
    /// Each child is a single optional element, and a missing one deserializes as null.
    /// </summary>
    [XmlRoot("modelerProject", Namespace = "http://www.zenranix.com/modelerProject/1.0/")]
    public class ModelerProjectXml
    {
        [XmlElement("project")]
        public ModelerProjectProjectXml Project { get; set; }
        [XmlElement("module")]
        public ModelerModuleXml Module { get; set; }
        [XmlElement("document")]
        public ModelerDocumentXml Document { get; set; }
        [XmlElement("projectFile")]
        public FileXml ProjectFile { get; set; }
        [XmlElement("files")]
        public FilesXml Files { get; set; }
        [XmlElement("extensions")]
        public ExtensionsXml Extensions { get; set; }
    }

    public class ExtensionsXml
    {
        [XmlElement("extension")]
        public ExtensionXml[] Extensions { get; set; }
    }

    public class ExtensionXml
    {
        [XmlAttribute("name")]
        public string Name { get; set; }
    }

    /// <summary>
    /// Has no members, so only the presence of the project element is captured.
    /// </summary>
    public class ModelerProjectProjectXml
    {
    }

    public class ModelerModuleXml
    {
        [XmlAttribute("name")]
        public string Name { get; set; }
    }

    public class ModelerDocumentXml
    {
        [XmlAttribute("moduleName")]
        public string ModuleName { get; set; }
    }

    [XmlRoot("package", Namespace = "http://www.zenranix.com/package/1.0/")]
    public class PackageXml
    {
        [XmlElement("metadata")]
        public MetadataXml Metadata { get; set; }
        /// <summary>
        /// The nested elements name the same namespaces as the ClientModuleXml and
        /// ModelerProjectXml roots, so the same types read both nested and standalone documents.
        /// </summary>
        [XmlElement("modelerProject", Namespace = "http://www.zenranix.com/modelerProject/1.0/")]
        public ModelerProjectXml ModelerProject { get; set; }
        [XmlElement("clientModule", Namespace = "http://www.zenranix.com/clientModule/1.0/")]
        public ClientModuleXml ClientModule { get; set; }
    }

    public class MetadataXml
    {
        [XmlElement("id")]
        public string Id { get; set; }
        [XmlElement("name")]
        public string Name { get; set; }
        [XmlElement("version")]
        public string Version { get; set; }
        [XmlElement("description")]
        public string Description { get; set; }
    }
}
