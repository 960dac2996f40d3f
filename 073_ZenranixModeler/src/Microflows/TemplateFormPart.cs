/*
 * Builds the controls for editing a template: a text editor that colours placeholders and is bound
 * to the template's text, and a grid of parameters with buttons to add, edit, delete and reorder
 * them. Adding and editing open an expression dialog in the template's string context, and the
 * template's own methods carry out the list changes. A text-based AddParameter adds a parameter
 * without any dialog.
 */
using System;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Controls.Grids;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility.Grids;
using System.Windows.Forms;
using Zenranix.Modeler.Utility.TextEditor;

namespace Zenranix.Modeler.Microflows;

public class TemplateFormPart
{
    private readonly Template template;
    private readonly StringTemplateTextEditorLanguage textEditorLanguage;

    public TemplateFormPart(Template template)
    {
        this.template = template;
        // The editor language colours placeholders by running the placeholder tokenizer over the
        // text.
        this.textEditorLanguage = new StringTemplateTextEditorLanguage(new ParameterPlaceholdersTemplateLanguage());
    }

    public void CollectControls(IGroup group, bool useEto = false)
    {
        // Errors are hidden in the editor; placeholder problems are reported through the
        // template's Check instead.
        group.AddFormControl("Template", new TextEditorController(textEditorLanguage, false).SetHeight(200).ShowErrors(false))
            .Get(() => template.Text)
            .Set(v => template.Text = v)
            .Resizable(!useEto);

        if (useEto)
        {
            group.AddGrid("Parameters", () => template.Parameters, InitParameterEtoGrid, height: 137).ShowLabel(true);
        }
        else
        {
            // The built UI framework has only the Eto grid.
            group.AddGrid("Parameters", () => template.Parameters, InitParameterEtoGrid, height: 137).ShowLabel(true);
        }
    }

    private void InitParameterGrid(IGridConfig<TemplateParameter> config)
    {
        config.AddToolNewButton(() => AddParameter());
        config.AddToolEditButton(p => EditParameter(p), "Edit");
        config.AddToolDeleteButton(p => template.RemoveParameter(p));
        config.AddToolSeparator();
        config.AddToolMoveUpButton(p => template.MoveUp(p));
        config.AddToolMoveDownButton(p => template.MoveDown(p));

        config.AddTextColumn("Index", 15, p => p.PlaceHolderIndex);
        config.AddTextColumn("Expression", 100, p => StringUtil.Compactify(p.Expression?.ToString() ?? ""));
    }

    private void InitParameterEtoGrid(IEtoGridConfig<TemplateParameter> config)
    {
        config.AddToolNewButton(() => AddParameter());
        config.AddToolEditButton(p => EditParameter(p), "Edit");
        config.AddToolDeleteButton(p => template.RemoveParameter(p));
        config.AddToolSeparator();
        config.AddToolMoveUpButton(p => template.MoveUp(p));
        config.AddToolMoveDownButton(p => template.MoveDown(p));

        // The Index column shows the "{n}" text derived from list position, and the Expression
        // column shows a compacted form of the expression text, which is blank when there is none.
        config.AddTextColumn("Index", 15, p => p.PlaceHolderIndex);
        config.AddTextColumn("Expression", 100, p => StringUtil.Compactify(p.Expression?.ToString() ?? ""));
    }

    /// <summary>
    /// The new parameter starts with no expression; it joins the template only if the dialog ends
    /// with OK, and null is returned on cancel.
    /// </summary>
    private TemplateParameter AddParameter()
    {
        var param = new TemplateParameter(template);
        using (var form = new EditExpressionForm("Template Parameter", template.GetMicroflowExpressionContext(), param.Expression))
        {
            if (form.ShowDialog() == DialogResult.OK)
            {
                param.Expression = form.Expression;
                template.AddParameter(param);

                return param;
            }

            return null;
        }
    }

    private void EditParameter(TemplateParameter param)
    {
        using (var form = new EditExpressionForm("Template Parameter", template.GetMicroflowExpressionContext(), param.Expression))
        {
            if (form.ShowDialog() == DialogResult.OK)
            {
                // Cancelling leaves the existing expression untouched.
                param.Expression = form.Expression;
            }
        }
    }

    /// <summary>
    /// Parses the given text into an expression and appends it as the last parameter, so it takes
    /// the next placeholder number.
    /// </summary>
    public void AddParameter(string textValue)
    {
        var param = new TemplateParameter(template);
        param.Expression = MicroflowExpression.FromString(textValue);
        template.AddParameter(param);
    }
}
