/*
 * Edits an XML schema document object in a form with a name field, a documentation field, a file
 * selector that imports an XSD, and a read-only tree preview of the imported schema. Choosing a
 * file runs the import, and a successful import replaces the editor's pending schema and schema
 * map. The preview reads the pending schema through a delegate. The name and schema map reach the
 * element only in BeforeCommit, and the rename runs first, so a failed rename stops the commit
 * before the map is stored.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;
using Aga.Controls.Resources;
using Aga.Controls.Tree;
using Aga.Controls.Tree.NodeControls;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Integration.View;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Dialogs;
using Zenranix.Modeler.Utility.Forms;
using Zenranix.Modeler.Utility.UIFramework;

namespace Zenranix.Modeler.Integration.XmlSchemas
{
    internal class XmlSchemaEditor : OldDocumentObjectForm<MxXmlSchema>
	{
        /// <summary>
        /// Created once in the constructor and reused by every SelectFilePath call, which sets its
        /// FileName before each showing.
        /// </summary>
        private readonly OpenFileDialog openFileDialog;

		/// <summary>
		/// Pending name, copied from the element at construction; the element is renamed only in
		/// BeforeCommit, so typing here changes nothing until commit.
		/// </summary>
		private string name;
		/// <summary>
		/// The pending map and schema start as the element's own and are replaced together by a
		/// successful import. Only the map is written back to the element; the schema feeds the
		/// preview.
		/// </summary>
		private XmlSchemaMap currentSchemaMap;
		private Schema currentSchema;

		public XmlSchemaEditor(MxXmlSchema obj) : base(obj)
		{
			currentSchemaMap = obj.GetSchemaMap();
            currentSchema = obj.GetSchema();

            name = obj.Name;

			openFileDialog = new OpenFileDialog();
			openFileDialog.DefaultExt = "xsd";
			openFileDialog.Filter = "XSD Files (*.xsd)|*.xsd|All Files (*.*)|*.*";
			openFileDialog.RestoreDirectory = true;
			openFileDialog.SupportMultiDottedExtensions = true;
			openFileDialog.Title = "Import XSD File";
		}

		public override void CollectControls(FormSpec form)
		{
			// general
			var general = form.AddGroupBox("General");
			// Name binds to the local field, while Documentation on the next line writes straight
			// to Element.
			general.AddTextBox("Name").Get(() => name).Set(v => name = v);
			general.AddMultilineTextBox("Documentation", 5).Get(() => Element.Documentation).Set(v => Element.Documentation = v);

			// file
		    var fileGroup = form.AddGroupBox("XSD File");
		    // Picking a file here goes through SelectFilePath, which imports the file and swaps
		    // currentSchema and currentSchemaMap as a side effect.
		    fileGroup.AddSelector("Original path", SelectFilePath).Get(() => Element.FilePath).Set(v => Element.FilePath = v);
		    // The lambda reads the field each time it is called, so the preview shows a schema
		    // imported after the controls were built, not the one present at build time.
		    Func<Schema> getCurrentSchema = () => currentSchema;
		    AddElementsControl(getCurrentSchema, fileGroup);

			base.CollectControls(form);
		}

		/// <summary>
		/// Gives back the chosen path only when the dialog is confirmed and the import succeeds.
		/// Cancelling or a failed import gives None and leaves both schema fields as they were.
		/// </summary>
		Option<string> SelectFilePath(string selectedFileName)
		{
			// Pre-fills the dialog with the path currently shown in the selector.
			openFileDialog.FileName = selectedFileName;
			var selectedFilePath = Option.Conditionally(openFileDialog.ShowDialog() == DialogResult.OK, openFileDialog.FileName);

			if (!selectedFilePath.HasValue)
				return Option.None<string>();

			var filePath = selectedFilePath.Value;
            // Passing the fields by ref lets a successful import overwrite both in one call.
            return Option.Conditionally(ImportXsdFile(filePath, ref currentSchema, ref currentSchemaMap), filePath);
		}

	    /// <summary>
	    /// Assigns the refs only when the import returns a result; on null both keep their earlier
	    /// values and false is returned.
	    /// </summary>
	    public static bool ImportXsdFile(string fileName, ref Schema currentSchema, ref XmlSchemaMap currentSchemaMap)
		{
	        var tuple = ImportXsdFile(fileName);
	        if (tuple == null)
	            return false;

	        currentSchema = tuple.Item1;
	        currentSchemaMap = tuple.Item2;
		    return true;
		}

	    public static Tuple<Schema, XmlSchemaMap> ImportXsdFile(string fileName)
		{
			// fileName must be an absolute path, since Uri(string) rejects a relative string.
			return ImportXsdFile(new Uri(fileName));
		}

	    /// <summary>
	    /// Returns null after an error dialog when reading fails with XmlException or
	    /// XmlSchemaException; any other exception propagates. Importer messages about unsupported
	    /// constructs only show an info dialog, and the result is still returned.
	    /// </summary>
	    public static Tuple<Schema, XmlSchemaMap> ImportXsdFile(Uri uri)
		{
			var warnings = new List<string>();
	        XmlSchemaMap schemaMap;
	        SchemaImporter schemaImporter;
	        Schema schema;
			try
			{
				// The map is read from the resolver only after ImportSchemata has used it to load
				// the documents.
				var resolver = new BuildSchemaMapXmlResolver();
				schemaImporter = new SchemaImporter();
				schema = schemaImporter.ImportSchemata(uri, resolver);
				schemaMap = resolver.SchemaMap;

				if (schemaImporter.Messages.Count > 0)
					Dialogs.Info(
						"Some constructs of the imported XML schema are not supported. See the details for more information about the unsupported constructs.",
						schemaImporter.Messages.Separated(Environment.NewLine));
			}
			catch (XmlException ex)
			{
				var error = String.Format(@"Error: ""{0}"" at line {2} column {3} of '{1}'.", ex.Message,
										  ex.SourceUri, ex.LineNumber, ex.LinePosition);
                Dialogs.Error(String.Format("Error while reading '{0}'.", uri.LocalPath), error);
				return null;
			}
            catch (XmlSchemaException ex)
			{
				// Same format as the XmlException case; only the dialog title differs.
				var error = String.Format(@"Error: ""{0}"" at line {2} column {3} of '{1}'.", ex.Message,
										  ex.SourceUri, ex.LineNumber, ex.LinePosition);
                Dialogs.Error(String.Format("Error while reading XSD file '{0}'.", uri.LocalPath), error);
				return null;
			}

			if (warnings.Count > 0)
				Dialogs.Info("Some XSD elements are not supported or have warnings.", String.Join(Environment.NewLine, warnings));

		    return Tuple.Create(schema, schemaMap);
		}

	    /// <summary>
	    /// Adds a table with a "Preview" label in the margin column and a resizable tree built by
	    /// GetTreeView. UpdateControl, given the schema delegate, is passed as the tree's update
	    /// callback.
	    /// </summary>
	    public static void AddElementsControl(Func<Schema> getCurrentSchema, IGroup grp)
	    {
	        var table = grp.AddTable();
	        table.AddColumnMarginColumn().AddLabel("Preview", 0, FontStyle.Regular);

	        var col = table.AddColumn();
	        col.AddUserControl(GetTreeView,
	            tree => UpdateControl(tree, getCurrentSchema), null, 250).Resizable();
	    }

        /// <summary>
        /// With no schema, the tree keeps whatever model it had. Otherwise a new model is built
        /// around the current schema on every call.
        /// </summary>
        static void UpdateControl(TreeViewAdv tree, Func<Schema> getCurrentSchema)
        {
            var schema = getCurrentSchema();
            if (schema == null)
                return;

            var model = new SchemaTreeViewModel(schema);
            tree.Model = new SchemaTreeView(model, tree);
        }

		public override bool BeforeCommit()
		{
			// Rename receives the trimmed name. If it fails, the map is not stored, the base
			// commit is skipped, and false is returned.
			if (!Element.Rename(ActionMode.Direct, name.Trim()))
			    return false;

            Element.SetSchemaMap(currentSchemaMap);
		    return base.BeforeCommit();
		}

        // treeview 

	    private static TreeViewAdv GetTreeView()
	    {
	        var tree = new TreeViewAdv();

	        tree.BackColor = SystemColors.Window;

	        // Each column is a new instance from its getter. Each node control is tied to one
	        // column through ParentColumn and reads the node property named by DataPropertyName.
	        // Columns and node controls are added in the same order: name, type, occurrence,
	        // nillable, namespace.
	        var colNillable = ColNillable();
	        var colName = ColName;
	        var colType = ColType;
	        var colOccurrence = ColOccurrence;
	        var colNamespaceUri = ColNamespaceUri;

	        var nodeTextName = GetNodeName(colName);
	        var nodeTextType = GetNodeType(colType);
	        var nodeTextOccurrence = GetNodeOccurrence(colOccurrence);
	        var nodeTextufNamespace = GetNodeNamespace(colNamespaceUri);
	        var nodeNillable = GetNodeNillable(colNillable);

	        tree.Columns.Add(colName);
	        tree.Columns.Add(colType);
	        tree.Columns.Add(colOccurrence);
	        tree.Columns.Add(colNillable);
	        tree.Columns.Add(colNamespaceUri);
	        tree.DefaultToolTipProvider = null;
	        tree.DragDropMarkColor = Color.Black;
	        tree.LineColor = SystemColors.ControlDark;
	        tree.LoadOnDemand = true;
	        tree.Location = new Point(100, 47);
	        tree.Model = null;
	        tree.Name = "trvElements";
	        tree.NodeControls.Add(nodeTextName);
	        tree.NodeControls.Add(nodeTextType);
	        tree.NodeControls.Add(nodeTextOccurrence);
	        tree.NodeControls.Add(nodeNillable);
	        tree.NodeControls.Add(nodeTextufNamespace);
	        tree.SelectedNode = null;
	        tree.Size = new Size(691, 252);
	        tree.TabIndex = 5;
	        tree.UseColumns = true;
	        return tree;
	    }

	    /// <summary>
	    /// Read-only checkbox bound to Nillable, so the preview cannot change the value.
	    /// </summary>
	    private static NodeCheckBox GetNodeNillable(global::Aga.Controls.Tree.TreeColumn colNillable)
	    {
	        var nodeNillable = new NodeCheckBox();
	        nodeNillable.DataPropertyName = "Nillable";
	        nodeNillable.EditEnabled = false;
	        nodeNillable.LeftMargin = 0;
	        nodeNillable.ParentColumn = colNillable;
	        return nodeNillable;
	    }

	    /// <summary>
	    /// Same settings as the other text node builders: read-only, incremental search, ellipsis
	    /// trimming. Only the bound property and the column differ.
	    /// </summary>
	    private static NodeTextBox GetNodeNamespace(global::Aga.Controls.Tree.TreeColumn colNamespaceUri)
	    {
	        var nodeTextufNamespace = new NodeTextBox();
	        nodeTextufNamespace.DataPropertyName = "Namespace";
	        nodeTextufNamespace.EditEnabled = false;
	        nodeTextufNamespace.IncrementalSearchEnabled = true;
	        nodeTextufNamespace.LeftMargin = 3;
	        nodeTextufNamespace.ParentColumn = colNamespaceUri;
	        nodeTextufNamespace.Trimming = StringTrimming.EllipsisCharacter;
	        return nodeTextufNamespace;
	    }

	    private static NodeTextBox GetNodeOccurrence(global::Aga.Controls.Tree.TreeColumn colOccurrence)
	    {
	        var nodeTextOccurrence = new NodeTextBox();
	        nodeTextOccurrence.DataPropertyName = "Occurrence";
	        nodeTextOccurrence.EditEnabled = false;
	        nodeTextOccurrence.IncrementalSearchEnabled = true;
	        nodeTextOccurrence.LeftMargin = 3;
	        nodeTextOccurrence.ParentColumn = colOccurrence;
	        nodeTextOccurrence.Trimming = StringTrimming.EllipsisCharacter;
	        return nodeTextOccurrence;
	    }

	    private static NodeTextBox GetNodeType(global::Aga.Controls.Tree.TreeColumn colType)
	    {
	        var nodeTextType = new NodeTextBox();
	        nodeTextType.DataPropertyName = "Type";
	        nodeTextType.EditEnabled = false;
	        nodeTextType.IncrementalSearchEnabled = true;
	        nodeTextType.LeftMargin = 3;
	        nodeTextType.ParentColumn = colType;
	        nodeTextType.Trimming = StringTrimming.EllipsisCharacter;
	        return nodeTextType;
	    }

	    private static NodeTextBox GetNodeName(global::Aga.Controls.Tree.TreeColumn colName)
	    {
	        var nodeTextName = new NodeTextBox();
	        nodeTextName.DataPropertyName = "Name";
	        nodeTextName.EditEnabled = false;
	        nodeTextName.IncrementalSearchEnabled = true;
	        nodeTextName.LeftMargin = 3;
	        nodeTextName.ParentColumn = colName;
	        nodeTextName.Trimming = StringTrimming.EllipsisCharacter;
	        return nodeTextName;
	    }
	    /// <summary>
	    /// Each read returns a new column, so every tree gets its own instances. GetTreeView reads
	    /// each column once per tree.
	    /// </summary>
	    private static TreeColumn ColNamespaceUri
	    {
	        get
	        {
	            return new TreeColumn
	            {
	                Header = "Namespace",
	                SortOrder = SortOrder.None,
	                TooltipText = null,
	                Width = 200
	            };
	        }
	    }

	    private static TreeColumn ColOccurrence
	    {
	        get
	        {
	            return new TreeColumn
	            {
	                Header = "Occurrence",
	                SortOrder = SortOrder.None,
	                TooltipText = null,
	                Width = 80
	            };
	        }
	    }

	    private static TreeColumn ColType
	    {
	        get
	        {
	            return new TreeColumn
	            {
	                Header = "Data Type",
	                SortOrder = SortOrder.None,
	                TooltipText = null,
	                Width = 140
	            };
	        }
	    }

	    private static TreeColumn ColName
	    {
	        get
	        {
	            return new TreeColumn
	            {
	                Header = "Name",
	                SortOrder = SortOrder.None,
	                TooltipText = null,
	                Width = 240
	            };
	        }
	    }

	    /// <summary>
	    /// Unlike the other columns, no Width is set, so TreeColumn's default width applies.
	    /// </summary>
	    private static TreeColumn ColNillable()
	    {
	        return new TreeColumn
	        {
	            Header = "Nillable",
	            SortOrder = SortOrder.None,
	            TooltipText = null,
	        };
	    }
	}
}
