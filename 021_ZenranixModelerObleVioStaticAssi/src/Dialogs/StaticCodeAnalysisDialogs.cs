/*
 * Shows a Static Assist recommendation prompt. The paragraphs are joined with blank lines, and the
 * dialog has a fixed badge icon, a title and a "View documentation" link. The result that the
 * dialog manager returns is passed back to the caller.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.UIFramework;
using Icon = Zenranix.Modeler.Theming.Icon;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Help;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View.Dialogs
{
  [Service]
  internal class StaticCodeAnalysisDialogs : IStaticCodeAnalysisDialogs
  {
    private readonly IDialogManager dialogManager;
    private readonly IFormButtonsProvider formButtonsProvider;

    public StaticCodeAnalysisDialogs(IDialogManager dialogManager, IFormButtonsProvider formButtonsProvider)
    {
      this.dialogManager = dialogManager;
      this.formButtonsProvider = formButtonsProvider;
    }

    /// <summary>
    /// The default button is always added. A cancel button is added only when a caption is
    /// supplied, so a caller can make the prompt acknowledge-only.
    /// </summary>
    public bool Ask(
      IEnumerable<string> paragraphs,
      Option<string> helpPage,
      string defaultButtonCaption,
      Option<string> cancelButtonCaption)
    {
      // Two newlines between paragraphs leave one blank line between them.
      var dialogText = string.Join(Environment.NewLine + Environment.NewLine, paragraphs);
      var dialogSpec = new LinkDialogFormSpec(
        formButtonsProvider,
        Icon,
        Title,
        dialogText,
        "",
        "View documentation",
        Uri(helpPage));
      dialogSpec.AddDefaultButton(defaultButtonCaption);
      if (cancelButtonCaption.HasValue)
      {
        dialogSpec.AddCancelButton(cancelButtonCaption.Value);
      }

      return dialogManager.ShowEtoDialog(dialogSpec);
    }

    private static Icon Icon => EtoIcons.ZenranixAssistBadge.DoubleSize();
    private static string Title => "Static Assist Recommendation";

    private static Uri Uri(Option<string> helpPage)
    {
      // When no help page is given, the link target is null; otherwise the relative page is
      // resolved to an absolute URL.
      return helpPage.HasValue ? HelpPageOpener.GetAbsoluteUrl(helpPage.Value) : null;
    }
  }
}
