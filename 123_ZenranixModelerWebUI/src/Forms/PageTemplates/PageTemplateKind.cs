using System;

namespace Zenranix.Modeler.WebUI.Forms.PageTemplates
{
  /// <summary>
  /// Describes the kind of form template a page template is.
  /// </summary>
  [Flags]
  public enum PageTemplateKind
  {
    /// <summary>
    /// Indicates that the form template can be used to construct generic forms.
    /// </summary>
    GeneralPurpose = 1,

    /// <summary>
    /// Indicates that the form template can be used to construct edit-page forms.
    /// </summary>
    Edit = 2,

    /// <summary>
    /// Indicates that the form template can be used to construct selection-page forms.
    /// </summary>
    Select = 4
  }
}
