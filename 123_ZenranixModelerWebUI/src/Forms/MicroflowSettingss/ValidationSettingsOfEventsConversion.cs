/*
 * Walks every widget of each page the project returns and rewrites the form validation level of
 * its event microflow settings. Input widgets get Widget validation on enter, change and leave,
 * and reference selectors get Widget on change. Reference set selectors get None on change.
 * Dynamic image viewers get None only when their click behaviour is a microflow call. The four
 * type checks are independent, so a widget matching more than one type receives every matching
 * setting, and later assignments to the same setting win.
 */
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.ReferenceSelectors;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.ReferenceSetSelectors;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.ImageViewers;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.WebUI.Forms.MicroflowSettingss
{
  class ValidationSettingsOfEventsConversion : IOneTimeConversion
  {
    public string Name
    {
      get { return "FixValidationSettingsOfEvents"; }
    }

    public void Convert(IProject project, ConversionMode mode)
    {
        Convert(project);
    }

    public void Convert(IProject project)
    {
      foreach (Page page in project.GetDocuments<Page>(false, true))
        page.ForEachWidgetDo(w =>
          {
            InputWidget inputWidget = w as InputWidget;
            if (inputWidget != null)
            {
              inputWidget.OnEnterMicroflowSettings.FormValidations = FormValidations.Widget;
              inputWidget.OnChangeMicroflowSettings.FormValidations = FormValidations.Widget;
              inputWidget.OnLeaveMicroflowSettings.FormValidations = FormValidations.Widget;
            }

            ReferenceSelector referenceSelector = w as ReferenceSelector;
            if (referenceSelector != null)
              referenceSelector.OnChangeMicroflowSettings.FormValidations = FormValidations.Widget;

            ReferenceSetSelector referenceSetSelector = w as ReferenceSetSelector;
            if (referenceSetSelector != null)
              referenceSetSelector.OnChangeMicroflowSettings.FormValidations = FormValidations.None;

            DynamicImageViewer dynamicImageViewer = w as DynamicImageViewer;
            if (dynamicImageViewer != null)
            {
              // A click behaviour of any other kind makes the cast give null, so it is left as it
              // is.
              OnClickMicroflow onClick = dynamicImageViewer.OnClickBehavior as OnClickMicroflow;
              if (onClick != null)
                onClick.MicroflowSettings.FormValidations = FormValidations.None;
            }
          });
    }
  }
}
