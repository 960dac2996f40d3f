/*
 * JavaActionEditor hosts a JavaActionEditorForm inside a tabbed editor and forwards focus requests
 * to it. The form reuses the shared code action editor and adds a Settings tab holding a checkbox
 * bound to the action's legacy code generation flag, along with an explanatory label and a
 * migration help link.
 */
using System;
using Zenranix.Modeler.Undo;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Help;

namespace Zenranix.Modeler.JavaActions
{
	/// <summary>
	/// Editor control for a java action.
	/// </summary>
	internal class JavaActionEditor : UIFrameworkTabbedEditorControl
	{
		private readonly CodeActionEditorForm editorForm;

		public JavaActionEditor(JavaAction javaAction, IParameterTypeManager parameterTypeManager, IHelpPageOpener helpPageOpener)
			: base(javaAction)
		{
			// The form is kept in a field so that FocusElement can forward focus requests to it
			// after Init.
			editorForm = new JavaActionEditorForm(javaAction, parameterTypeManager, helpPageOpener);
			Init(editorForm);
		}

		public override void FocusElement(FocusInfo focusInfo)
		{
			editorForm.FocusElement(focusInfo);
		}
	}

	/// <summary>
	/// Main editor form for Java actions; delegates most of the work to CodeActionEditorForm.
	/// </summary>
	internal class JavaActionEditorForm : CodeActionEditorForm
	{
		private readonly JavaAction javaAction;
		private readonly IHelpPageOpener helpPageOpener;

		public JavaActionEditorForm(JavaAction javaAction, IParameterTypeManager parameterTypeManager, IHelpPageOpener helpPageOpener)
			: base(javaAction, parameterTypeManager, Description.Type(typeof(Microflow)))
		{
			this.javaAction = javaAction;
			this.helpPageOpener = helpPageOpener;
		}

		protected override void CollectExtraTabPages(TabControlSpec tabControl)
		{
			var groupBox = tabControl.AddTabPage("Settings", false).AddGroupBox("Code generation");

			// Changes go through UndoManager.PropDo, so each toggle of the checkbox becomes an
			// undoable step with that name.
			groupBox.AddCheckBox("Use legacy code generation mode (deprecated)")
				.Get(() => javaAction.UseLegacyCodeGeneration)
				.Set(value => UndoManager.PropDo(javaAction, "use legacy code generation",
					() => { javaAction.UseLegacyCodeGeneration = value; }));
			groupBox.AddLabel("In Zenranix Studio Pro version 8 the way Java code parameter names are generated has been changed.", 0);
			groupBox.AddHelpPageLink("See the migration guide for more information", "moving-from-7-to-8");

			// The Settings tab is added before the base class's extra pages.
			base.CollectExtraTabPages(tabControl);
		}
	}
}
