/*
 * Turns each group box's old caption text into a caption template and sets header visibility from
 * it, then runs FixIDs over every form document. Name returns a string that differs from the class
 * name.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.WebUI.Forms.Documents.Bases;
using Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.GroupBoxes;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Util;

namespace Zenranix.Modeler.WebUI.Conversions
{
  class GroupBoxClientTemplateConversion : OneTimeConversionBase
  {
    public override string Name => "GroupBoxCaptionConversion";

    public override void Convert(IProject project)
    {
      project.GetAllStorageObjects<GroupBox>().ForEach(ConvertGroupBoxCaption);
      project.GetDocuments<FormBase>().ForEach(FixIDs);
    }

    private void ConvertGroupBoxCaption(GroupBox groupBox)
    {
      // Only null hides the header and leaves the caption template untouched; an empty string is
      // not null, so it still shows the header.
      if (groupBox.OldCaptionText == null)
      {
        groupBox.ShowHeader = false;
        return;
      }

      groupBox.ShowHeader = true;
      groupBox.Caption.SetTemplate(groupBox.OldCaptionText);
    }
  }
}
