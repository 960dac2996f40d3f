/*
 * Modal editor for an MxXmlSchema document, with a General tab holding the XSD file selector and a
 * preview tree of root elements, and a Documentation tab. Picking a file imports it at once into
 * currentSchema and currentSchemaMap. These stay pending until BeforeCommit writes the map to the
 * document, while the path goes through the selector's setter. The preview is built lazily:
 * updateTreeView marks it stale and UpdateControl rebuilds it on the next refresh. The static
 * ImportXsdFile overloads log XML and schema errors and return false or null instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Editors;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;
using OpenFileDialog = System.Windows.Forms.OpenFileDialog;

namespace Zenranix.Modeler.Integration.View
{
    public class XmlSchemaEditor : DefaultModalPropertiesSpec
    {
        private readonly MxXmlSchema mxXmlSchema;
        private readonly OpenFileDialog openFileDialog;
        /// <summary>
        /// Starts as the document's stored map and is replaced only by a successful import.
        /// </summary>
        private MxXmlSchemaMap currentSchemaMap;
        private Schema currentSchema;
        private readonly ElementTreeControl elementTreeControl;
        /// <summary>
        /// True at start so the first refresh builds the tree; cleared after each rebuild.
        /// </summary>
        private bool updateTreeView;

        public XmlSchemaEditor(MxXmlSchema mxXmlSchema)
        {
            this.mxXmlSchema = mxXmlSchema;
            currentSchemaMap = mxXmlSchema.GetSchemaMap();
            try
            {
                // A stored schema that fails to load leaves currentSchema null, so the preview
                // stays empty until a valid file is imported.
                currentSchema = mxXmlSchema.GetSchema();
            }
            catch (System.Xml.Schema.XmlSchemaException)
            {
                currentSchema = null;
            }
            openFileDialog = new OpenFileDialog
            {
                DefaultExt = "xsd",
                Filter = "XSD Files (*.xsd)|*.xsd|All Files (*.*)|*.*",
                RestoreDirectory = true,
                SupportMultiDottedExtensions = true,
                Title = "Import XSD File"
            };
            updateTreeView = true;
            elementTreeControl = new ElementTreeControl(MappingType.XmlSchema);
        }

        public override void CollectControls(IGroup grp, IUIFrameworkControl control)
        {
            var tabControl = grp.AddTabControl();
            var generalTab = tabControl.AddTabPage("General");
            tabControl.AddTabPage("Documentation")
                .AddMultilineTextBox("Documentation", 5)
                .Get(() => mxXmlSchema.Documentation)
                .Set(v => mxXmlSchema.Documentation = v)
                .Resizable()
                .ShowLabel(false);
            // With stored schema entries, the selector's clear handler opens their contents in a
            // read-only dialog; with none, null is passed as the handler.
            var onClear = mxXmlSchema.DbSchemaEntries.Any() ? _ => ShowSchemas() : (Action<string>)null;
            generalTab.AddSelector("XML Schema", SelectFilePath, onClear)
                .Get(() => mxXmlSchema.FilePath)
                .Set(v => mxXmlSchema.FilePath = v);

            var previewGroup = generalTab.AddGroupBox("Preview");
            previewGroup.AddUserControl(() => elementTreeControl,
                    _ => UpdateControl(), height: 250)
                .Resizable();
        }

        private void UpdateControl()
        {
            // Skips refreshes once the tree is current, and shows nothing while no schema is
            // loaded.
            if (!updateTreeView)
                return;

            if (currentSchema == null)
                return;

            var xmlElementNodes = new List<ElementNode>();

            // Each root element of currentSchema becomes one node of the checked tree handed to
            // the control.
            foreach (var element in mxXmlSchema.GetUncachedRootElements(currentSchema))
            {
                xmlElementNodes.Add(new XmlElementNode(element, true));
            }

            var checkedTree = new CheckedTree<ElementNode>(xmlElementNodes);
            elementTreeControl.CreateTreeView(checkedTree, MappingType.XmlSchema);
            updateTreeView = false;
        }

        private void ShowSchemas()
        {
            var contents = new List<(string, string contents)>();
            int n = 1;
            foreach (var entry in mxXmlSchema.DbSchemaEntries)
            {
                // Example: with no entry location and a null FilePath, Path.GetFileName returns
                // null, so entries become "XSD File 1", "XSD File 2". The counter n grows only
                // when this fallback is used.
                string filename = string.IsNullOrEmpty(entry.Location) ? Path.GetFileName(mxXmlSchema.FilePath) : entry.Location;
                filename = filename ?? $"XSD File {n++}";
                contents.Add((filename, entry.Contents));
            }

            DialogUtils.ShowDialog(new ReadonlyMultipleStringsEditor("XML Schema Contents", contents));
        }

        private SelectorResult<string> SelectFilePath(string selectedFileName)
        {
            openFileDialog.FileName = selectedFileName;
            if (openFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                return SelectorResult.Cancel<string>();
            }

            // Set before importing, so a failed import still rebuilds the preview, from the
            // unchanged schema.
            updateTreeView = true;
            String pickedFile = openFileDialog.FileName;
            // A failed import cancels the selection, which keeps the previous file path.
            if (!ImportXsdFile(pickedFile, ref currentSchema, ref currentSchemaMap))
            {
                return SelectorResult.Cancel<string>();
            }

            return SelectorResult.New(pickedFile);
        }

        /// <summary>
        /// If the XSD file can be read it is imported.
        /// </summary>
        /// <param name="fileName">The file name.</param>
        /// <param name="currentSchema">Current schema.</param>
        /// <param name="currentSchemaMap">Current schema map.</param>
        /// <returns>returns <c>true</c> if the import was successful. Otherwise, <c>false</c></returns>
        public static bool ImportXsdFile(string fileName, ref Schema currentSchema, ref MxXmlSchemaMap currentSchemaMap)
        {
            // The ref arguments are overwritten only when the import succeeds.
            Tuple<Schema, MxXmlSchemaMap> result = ImportXsdFile(fileName);
            if (result == null)
            {
                return false;
            }

            currentSchema = result.Item1;
            currentSchemaMap = result.Item2;
            return true;
        }

        public static Tuple<Schema, MxXmlSchemaMap> ImportXsdFile(string fileName)
        {
            // fileName must be absolute, because the Uri constructor throws on a relative path,
            // and that exception is not caught here.
            Uri uri = new Uri(fileName);
            return ImportXsdFile(uri);
        }

        public static Tuple<Schema, MxXmlSchemaMap> ImportXsdFile(Uri uri)
        {
            Schema schema;
            MxXmlSchemaMap schemaMap;
            // Only XML and schema exceptions are caught below; any other exception propagates to
            // the caller.
            try
            {
                // The schema map is read from the resolver after the importer has used it for this
                // import.
                BuildSchemaMapXmlResolver xmlResolver = new BuildSchemaMapXmlResolver();
                SchemaImporter schemaImporter = new SchemaImporter();
                schema = schemaImporter.ImportSchemas(uri, xmlResolver, Utility.DIContainer.ServiceLocator.ObsoleteResolve<IUriValidator>());
                schemaMap = xmlResolver.SchemaMap;
                // Unsupported constructs don't fail the import; their messages are logged as info,
                // one per line.
                if (schemaImporter.Messages.Count > 0)
                {
                    Log.Info("Some constructs of the imported XML schema are not supported. See the details for more information about the unsupported constructs.", schemaImporter.Messages.Separated(Environment.NewLine));
                }
            }
            catch (XmlException xe)
            {
                // The placeholders are reordered so the text reads message, line, column, then
                // source URI.
                string errorDetails = string.Format("Error: \"{0}\" at line {2} column {3} of '{1}'.",
                    xe.Message, xe.SourceUri, xe.LineNumber, xe.LinePosition);
                Log.Error("Error while reading '" + uri.LocalPath + "'.", errorDetails);
                return null;
            }
            catch (System.Xml.Schema.XmlSchemaException xe)
            {
                String errorDetails = string.Format("Error: \"{0}\" at line {2} column {3} of '{1}'.",
                    xe.Message, xe.SourceUri, xe.LineNumber, xe.LinePosition);
                Log.Error("Error while reading XSD file '" + uri.LocalPath + "'.", errorDetails);
                return null;
            }

            return Tuple.Create(schema, schemaMap);
        }

        public override bool BeforeCommit()
        {
            // Writes the pending map even when no file was picked, in which case it is the map
            // read at construction.
            mxXmlSchema.SetSchemaMap(currentSchemaMap);
            return base.BeforeCommit();
        }
    }
}
