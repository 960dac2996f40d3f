/*
 * Edits a data set whose source is either an OQL query or a Java action with user-defined columns,
 * both kept as live objects so the radio buttons can swap which one the data set uses. Edits to
 * the query and documentation text go back to the model through callbacks registered for each
 * control, and each change is recorded as an undo step. RebuildContents reloads every control from
 * the model with the checkbox and radio handlers detached. Parameter edits refresh the query
 * editor's language context so it knows the current parameters.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core.View.Oql;
using Zenranix.Modeler.Oql;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Grids;
using Zenranix.Modeler.Utility.TextEditor;

namespace Zenranix.Modeler.DataStorage.DataSets
{
	public sealed partial class DataSetEditor : TabbedEditorControl
	{
		private static readonly Image inferParametersIcon = Icons.DatabaseQuery;

		private readonly IDataSet dataSet;
		private readonly bool includeExperimentalFeatures;
		/// <summary>
		/// Last text synced between model and control; the commit callbacks compare against these
		/// so committing unchanged text records no undo step.
		/// </summary>
		private string viewQuery;
		private string viewDocumentation;

		public DataSetEditor(IDataSet dataSet, bool includeExperimentalFeatures)
			: base(dataSet)
		{
			InitializeComponent();
			// The language context is applied once the text editor has loaded, as well as on each
			// rebuild.
			this.txtQuery.Load += (_, __) => RefreshQueryContext();
			this.dataSet = dataSet;
			this.includeExperimentalFeatures = includeExperimentalFeatures;
			// Whichever source the data set is not using is created fresh here and kept, so
			// switching back and forth reassigns the same object and keeps what was entered
			// before.
			JavaSource = dataSet.Source as JavaDataSetSource ?? new JavaDataSetSource(dataSet);
			OqlSource = dataSet.Source as OqlDataSetSource ?? new OqlDataSetSource(dataSet);
			viewDocumentation = dataSet.Documentation;
			// A null query shows as an empty editor.
			viewQuery = OqlSource.Query?.ToString() ?? "";

			RegisterEditingControl(
				txtQuery,
				() =>
				{
					if (viewQuery != txtQuery.Text)
					{
						viewQuery = txtQuery.Text;
						UndoManager.Do(dataSet, "change query", () => OqlSource.Query = OqlQuery.FromString(txtQuery.Text));
					}
				});
			RegisterEditingControl(
				txtDocumentation,
				() =>
				{
					if (viewDocumentation != txtDocumentation.Text)
					{
						viewDocumentation = txtDocumentation.Text;
						UndoManager.Do(dataSet, "change documentation", () => dataSet.Documentation = txtDocumentation.Text);
					}
				});
			// The column grid must be initialised before RebuildContents, which calls
			// grdColumns.Rebuild.
			InitColumnGrid();
			RebuildContents();
		}

		private void InitColumnGrid()
		{
			// The columns provider yields nothing while JavaSource is null.
			grdColumns.Init<DataSetColumn>(
				() => JavaSource == null ? Enumerable.Empty<DataSetColumn>() : JavaSource.Columns,
				config =>
				{
					config.AddTextColumn("Name", 10, c => c.Name);
					config.AddTextColumn("Type", 20, c => c.Type.ToString());
					config.AddToolAddButton(this.AddColumn);
					config.AddToolEditButton(this.EditColumn);
					config.AddToolDeleteButton(this.DeleteColumn).Caption("Delete column");
				});
		}

		private void SubscribeToUiEvents()
		{
			this.chkIgnoreErrors.CheckedChanged += this.chkIgnoreErrors_CheckedChanged;
			this.radJavaAction.CheckedChanged += this.radSource_CheckedChanged;
			this.radOqlQuery.CheckedChanged += this.radSource_CheckedChanged;
		}

		private void UnsubscribeFromUiEvents()
		{
			this.chkIgnoreErrors.CheckedChanged -= this.chkIgnoreErrors_CheckedChanged;
			this.radJavaAction.CheckedChanged -= this.radSource_CheckedChanged;
			this.radOqlQuery.CheckedChanged -= this.radSource_CheckedChanged;
		}

		public override void RebuildContents()
		{
			// Setting Checked below raises CheckedChanged; detaching first keeps a rebuild from
			// recording undo steps or switching the source.
			UnsubscribeFromUiEvents();
			viewDocumentation = txtDocumentation.Text = dataSet.Documentation;
			// If the data set uses the other kind of source, the previously held instance of this
			// kind is kept.
			JavaSource = dataSet.Source as JavaDataSetSource ?? JavaSource;
			OqlSource = dataSet.Source as OqlDataSetSource ?? OqlSource;
			if (dataSet.Source is OqlDataSetSource)
			{
				this.radOqlQuery.Checked = true;
				SetElementsVisibilityBaseOnSourceMode(SourceType.Oql);
				RefreshQueryContext();
				// The query text is set after the context refresh and also becomes the new synced
				// value.
				viewQuery = txtQuery.Text = OqlSource.Query == null ? "" : OqlSource.Query.ToString();
				chkIgnoreErrors.Checked = OqlSource.IgnoreErrorsInQuery;
			}

			if (dataSet.Source is JavaDataSetSource)
			{
				this.radJavaAction.Checked = true;
				SetElementsVisibilityBaseOnSourceMode(SourceType.Java);
				grdColumns.Rebuild();
			}
			// Rebuilt after the radio buttons are set, because the grid's toolbar depends on
			// radOqlQuery.Checked.
			InitParametersGrid();
			SubscribeToUiEvents();
		}

		private enum SourceType
		{
			Oql,
			Java
		}

		private void SetElementsVisibilityBaseOnSourceMode(SourceType sourceType)
		{
			this.txtQuery.Visible = sourceType == SourceType.Oql;
			this.grdColumns.Visible = sourceType == SourceType.Java;
			// The ignore-errors option appears only for OQL sources and only with experimental
			// features on.
			this.chkIgnoreErrors.Visible = sourceType == SourceType.Oql && this.includeExperimentalFeatures;
		}

		public override void FocusElement(FocusInfo focusInfo)
		{
			base.FocusElement(focusInfo);
			// The focused element may be a column, a parameter or neither; a matching object is
			// selected in its grid.
			var o = focusInfo.Element;
			var column = o as DataSetColumn;
			if (column != null)
			{
				this.grdColumns.SelectObject(column);
				this.grdColumns.Focus();
			}
			var parameter = o as IDataSetParameter;
			if (parameter != null)
			{
				this.grdParameters.SelectObject(parameter);
				this.grdParameters.Focus();
			}
		}

		private void InitParametersGrid()
		{
			grdParameters.Init<IDataSetParameter>(
				() => this.dataSet.Parameters,
				c =>
				{
					c.AddTextColumn("Name", 50, p => p.Name);
					c.AddTextColumn("Type", 50, p => p.Type.ToString());
					c.AddToolAddButton(this.AddParameter);
					c.AddToolEditButton(this.EditParameter);
					c.AddToolDeleteButton(this.DeleteParameter);
					// This button depends on the radio state at init time, which is why
					// radSource_CheckedChanged re-initialises the grid.
					if (this.radOqlQuery.Checked)
					{
						c.AddToolCustomManyButton("Get parameters from query", x => InferParameters()).Image(inferParametersIcon);
					}

					if (this.includeExperimentalFeatures)
					{
						c.AddToolCustomManyButton("Show column types", x => ShowColumnTypes())
							.Enabled(_ => Result.Conditional(this.dataSet.Source is OqlDataSetSource, "Not an OQL data set"));
					}
				});
		}

		private void ShowColumnTypes()
		{
			// The cast relies on the button being enabled only for OQL sources.
			var oqlSource = (OqlDataSetSource)this.dataSet.Source;

			var names = oqlSource.GetColumnNames();
			var types = oqlSource.GetColumnTypes().ToList();
			// Names and types are paired by index: names Id, Title with types Integer, String give
			// the lines "Id: Integer" and "Title: String".
			Dialogs.Info(
				names.Select((name, index) => new { Name = name, Index = index })
					.Select(pair => string.Format("{0}: {1}", pair.Name, types[pair.Index]))
					.NewlineSeparated());
		}

		/// <summary>
		/// Returns null when the dialog is cancelled; the column joins JavaSource.Columns only on
		/// OK, inside the undo step.
		/// </summary>
		private DataSetColumn AddColumn()
		{
			var column = new DataSetColumn(this.JavaSource);
			UndoManager.Do(column, "add data set column", () =>
			{
				if (this.EditColumn(column, true))
				{
					this.JavaSource.Columns.Add(column);
				}
				else
				{
					column = null;
				}
			});
			return column;
		}

		private void EditColumn(object obj)
		{
			// The dialog runs inside an undo step; its OK or cancel result is not used here.
			UndoManager.Do(this.dataSet, "edit data set column", () => this.EditColumn((DataSetColumn)obj, false));
		}

		private bool EditColumn(DataSetColumn column, bool isNew)
		{
			// True only when the dialog closes with OK.
			using (var form = new DataSetColumnForm(column, isNew))
			{
				return form.ShowDialog() == DialogResult.OK;
			}
		}

		private void DeleteColumn(object obj)
		{
			UndoManager.Do(this.dataSet, "delete data set column", () => this.JavaSource.Columns.Remove((DataSetColumn)obj));
		}

		private JavaDataSetSource JavaSource { get; set; }

		private IDataSetParameter AddParameter()
		{
			// Mirrors AddColumn: null on cancel, and on OK the context is refreshed so the new
			// name is known to the query editor.
			DataSetParameter parameter = new DataSetParameter(this.dataSet);
			UndoManager.Do(this.dataSet, "add parameter", () =>
			{
				if (this.EditParameter(parameter, true))
				{
					this.dataSet.Parameters.Add(parameter);
					RefreshQueryContext();
				}
				else
				{
					parameter = null;
				}
			});
			return parameter;
		}

		private void EditParameter(object obj)
		{
			// The lambda hands the dialog result to TransactionDo and refreshes the context
			// whether or not the dialog was confirmed.
			UndoManager.TransactionDo(this.dataSet, "change parameter", () =>
			{
				var result = this.EditParameter((IDataSetParameter)obj, false);
				this.RefreshQueryContext();
				return result;
			});
		}

		private bool EditParameter(IDataSetParameter parameter, bool isNew)
		{
			using (var form = new DataSetParameterForm(parameter, isNew))
			{
				return form.ShowDialog() == DialogResult.OK;
			}
		}

		private void DeleteParameter(object obj)
		{
			UndoManager.Do(this.dataSet, "delete parameter", () => this.dataSet.Parameters.Remove((IDataSetParameter)obj));
			RefreshQueryContext();
		}

		private void InferParameters()
		{
			// Parses the editor text rather than the stored query, so uncommitted edits count;
			// FromString may return null, in which case nothing is added.
			OqlQuery query = OqlQuery.FromString(this.txtQuery.Text);
			if (query != null)
			{
				var parameters = query.InferParameters();
				foreach (var parameterName in parameters.Keys)
				{
					// Only names not already present are added, each as its own undo step: a query
					// using a and b when a exists adds only b.
					if (this.dataSet.FindParameter(parameterName) == null /*a parameter with this name does not exist yet*/)
					{
						UndoManager.Do(this.dataSet, "add parameter", () => this.dataSet.Parameters.Add(new DataSetParameter(this.dataSet, parameterName, parameters[parameterName])));
					}
				}
			}
			RefreshQueryContext();
		}

		private void RefreshQueryContext()
		{
			// Rebuilds the editor language from the OQL source's current context.
			txtQuery.SetLanguage(new OqlQueryLanguage(OqlSource.GetOqlQueryContext()));
		}

		private OqlDataSetSource OqlSource { get; set; }

		public override void Shown()
		{
			// Only the OQL view has a text editor to focus.
			if (this.radOqlQuery.Checked)
			{
				this.txtQuery.Focus();
			}
		}

		private void radSource_CheckedChanged(object sender, EventArgs e)
		{
			// Both buttons raise this on a switch; the one being unchecked returns early, so each
			// switch is handled once.
			if (!((RadioButton)sender).Checked)
			{
				return;
			}

			if (this.radOqlQuery.Checked)
			{
				if (this.dataSet.Source != OqlSource)
				{
					UndoManager.Do(dataSet, "change source", () => this.dataSet.Source = OqlSource);
				}
			}
			else if (this.radJavaAction.Checked)
			{
				if (this.dataSet.Source != JavaSource)
				{
					UndoManager.Do(dataSet, "change source", () => this.dataSet.Source = JavaSource);
				}
			}
			// Re-initialised to add or drop the infer-parameters button for the new mode.
			this.InitParametersGrid();
		}

		private void chkIgnoreErrors_CheckedChanged(object sender, EventArgs e)
		{
			UndoManager.Do(dataSet, "change ignore errors", () => this.OqlSource.IgnoreErrorsInQuery = this.chkIgnoreErrors.Checked);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
