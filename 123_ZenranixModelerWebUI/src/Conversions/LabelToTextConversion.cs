/*
 * Replaces each label whose old render mode is a heading with a DynamicText widget in the same
 * container. The new widget renders as the matching H1 to H6 and takes over the label's style,
 * class, name, visibility conditions and caption text. Labels in Normal mode are left as they are.
 * FixIDs then runs over every form document once all replacements are done.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.WebUI.Forms.ConditionSettings;
using Zenranix.Modeler.WebUI.Forms.Documents.Bases;
using Zenranix.Modeler.WebUI.Forms.Widgets.Conversion;
using Zenranix.Modeler.WebUI.Forms.Widgets.Texts;
using Zenranix.Modeler.WebUI.Util;
using System;

namespace Zenranix.Modeler.WebUI.Conversions
{
  class LabelToTextConversion : OneTimeConversionBase
  {
    public override string Name => nameof(LabelToTextConversion);

    public override void Convert(IProject project)
    {
      StorageUtil.ForEachStorageObjectDo<Label>(project, delegate(Label label)
      {
        if (label.OldRenderMode == OldLabelRenderMode.Normal)
          return false;

        // The widget is created in the label's own container, which is where ReplaceChild later
        // swaps it in for the label.
        var dynamicText = new DynamicText(label.Container, false)
        {
          RenderMode = ToTextRenderMode(label.OldRenderMode),
          Style = label.Style,
          Class = label.Class,
          Name = label.Name
        };

        if (label.ConditionalVisibilitySettings != null)
        {
          // Only some labels carry visibility settings; when they do, the settings pass through
          // MakeClone with the new widget as argument instead of being assigned as is.
          dynamicText.ConditionalVisibilitySettings = label.ConditionalVisibilitySettings.MakeClone<ConditionalVisibilitySettings>(dynamicText);
        }

        dynamicText.Content.SetTemplate(label.CaptionText);
        label.Container.ReplaceChild(label, dynamicText);

        return false;
      }, false);

      project.GetDocuments<FormBase>().ForEach(FixIDs);
    }

    /// <summary>
    /// Maps Heading1 to Heading6 onto H1 to H6, so Heading3 yields H3. Normal never arrives here
    /// because Convert returns early for it, and any other value throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    private static TextRenderMode ToTextRenderMode(OldLabelRenderMode renderMode)
    {
      switch (renderMode)
      {
        case OldLabelRenderMode.Heading1:
          return TextRenderMode.H1;
        case OldLabelRenderMode.Heading2:
          return TextRenderMode.H2;
        case OldLabelRenderMode.Heading3:
          return TextRenderMode.H3;
        case OldLabelRenderMode.Heading4:
          return TextRenderMode.H4;
        case OldLabelRenderMode.Heading5:
          return TextRenderMode.H5;
        case OldLabelRenderMode.Heading6:
          return TextRenderMode.H6;
        default:
          throw new ArgumentOutOfRangeException();
      }
    }
  }
}
