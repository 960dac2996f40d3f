using System.Xml;

namespace Zenranix.Modeler.WebUI.Deployment
{
    /// <summary>
    /// Writes the Ant tasks the web UI's build file is made of, each as one element inside the
    /// current target (the same tasks the core AntBuildGenerator writes for its own targets).
    /// </summary>
    public static class AntUtil
    {
        public static void GenerateDeleteTask(XmlWriter writer, string dir)
        {
            writer.WriteStartElement("delete");
            writer.WriteAttributeString("dir", dir);
            writer.WriteEndElement();
        }

        public static void GenerateMkdirTask(XmlWriter writer, string dir)
        {
            writer.WriteStartElement("mkdir");
            writer.WriteAttributeString("dir", dir);
            writer.WriteEndElement();
        }

        public static void GenerateUnzipTask(XmlWriter writer, string srcFile, string dstDir)
        {
            writer.WriteStartElement("unzip");
            writer.WriteAttributeString("src", srcFile);
            writer.WriteAttributeString("dest", dstDir);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Copies the files of srcDir, less the excluded patterns, into dstDir; with overwrite the
        /// copies replace files there even when those are newer.
        /// </summary>
        public static void GenerateCopyTask(XmlWriter writer, bool overwrite, string srcDir, string dstDir, params string[] excludes)
        {
            writer.WriteStartElement("copy");
            writer.WriteAttributeString("todir", dstDir);
            writer.WriteAttributeString("overwrite", overwrite ? "true" : "false");
            writer.WriteStartElement("fileset");
            writer.WriteAttributeString("dir", srcDir);
            foreach (string exclude in excludes)
            {
                writer.WriteStartElement("exclude");
                writer.WriteAttributeString("name", exclude);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
            writer.WriteEndElement();
        }

        /// <summary>
        /// Compresses one file beside itself, e.g. "widgets.js" to "widgets.js.gz".
        /// </summary>
        public static void GenerateGZipTask(XmlWriter writer, string file)
        {
            writer.WriteStartElement("gzip");
            writer.WriteAttributeString("src", file);
            writer.WriteAttributeString("destfile", file + ".gz");
            writer.WriteEndElement();
        }
    }
}
