/*
 * Dialog form that edits one runtime response header in place, with its name and its value. The
 * name comes either from a combo of available header names or, through a "Custom..." entry, from a
 * free text box. Validation rejects empty names, names already used by another header, and a fixed
 * set of reserved names. It also rejects empty values, and a header known to the repository can
 * apply its own check to the value. On OK both fields are trimmed before the base handling runs.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Settings
{
    public class RuntimeHeaderForm : DefaultFormSpec
    {
        private readonly RuntimeHeaderElement header;
        private string selectedOption;
        private readonly IEnumerable<RuntimeHeaderElement> existingHeaders;
        private readonly IEnumerable<HeaderInfo> availableHeaders;
        /// <summary>
        /// Sentinel combo entry: picking it clears the header name so the user types one in the
        /// text box.
        /// </summary>
        private const string CUSTOM_OPTION = "Custom...";
        
        /// <summary>
        /// Checked by ValidateName with exact, case-sensitive string comparison against the trimmed
        /// name.
        /// </summary>
        private static readonly string[] disallowedHeaders =
        {
            "Content-Type", "Content-Length", "Cache-Control", "Vary", "Date", "Location", "Last-Modified"
        };

        public RuntimeHeaderForm(RuntimeHeaderElement header, IEnumerable<RuntimeHeaderElement> existingHeaders, IEnumerable<HeaderInfo> availableHeaders, LocalizableString title)
        {
            this.existingHeaders = existingHeaders;
            this.availableHeaders = availableHeaders;
            this.header = header;

            Title = title;

            // An empty name leaves the combo unselected. A name listed in the repository selects
            // itself. Any other name selects the custom entry, for example "X-Trace" becomes
            // "Custom...", so the text box is shown.
            selectedOption = string.IsNullOrEmpty(header.Name) ? null : HeaderRepository.Headers.Select(headerInfo => headerInfo.Name).FirstOrDefault(h => h == header.Name, CUSTOM_OPTION);
        }

        public override LocalizableString Title { get; }
        public override int Width => 500;
        public override int ControlMargin => 64;

        public override void CollectControls(IGroup grp, IUIFrameworkForm form)
        {
            var options = availableHeaders.Select(h => h.Name).Append(CUSTOM_OPTION);
            grp.AddComboBox("Name", options, option => option)
                .Get(() => selectedOption)
                .Set(option => 
                {
                    selectedOption = option;
                    header.Name = option == CUSTOM_OPTION ? string.Empty : option;
                })
                .Validate(ValidateOption);

            // Evaluated when controls are collected, so the text box depends on selectedOption at
            // that moment.
            if (selectedOption == CUSTOM_OPTION)
            {
                grp.AddTextBox("Name", null, true)
                    .Get(() => header.Name)
                    .Set(h => header.Name = h)
                    .ShowLabel(false)
                    .IndentControlMargin()
                    .Validate(ValidateName);
            }

            grp.AddMultilineTextBox("Value", 1)
                .Get(() => header.Value)
                .Set(v => header.Value = v)
                .Resizable()
                .Validate(ValidateValue);
        }

        /// <summary>
        /// With the custom entry, the name is checked by the text box's own validator instead, so
        /// the error appears next to the typed name.
        /// </summary>
        private Validation ValidateOption()
        {
            if (selectedOption == CUSTOM_OPTION)
            {
                return null;
            }
            return ValidateName();
        }

        private Validation ValidateName()
        {
            var headerName = header.Name?.Trim();

            if (string.IsNullOrEmpty(headerName))
            {
                return Validation.BlockingError("Name cannot be empty.");
            }

            // The reference comparison skips the header being edited, so saving an existing header
            // unchanged is not reported as a duplicate.
            if (existingHeaders.Any(h => h != header && h.Name == headerName))
            {
                return Validation.BlockingError("There is already a header with this name.");
            }
            
            if (disallowedHeaders.Contains(headerName))
            {
                return Validation.BlockingError("Provided name is not allowed.");
            }

            return null;
        }

        private Validation ValidateValue()
        {
            var headerValue = header.Value?.Trim();
            if (string.IsNullOrEmpty(headerValue) || string.IsNullOrEmpty(headerValue))
            {
                return Validation.BlockingError("Value cannot be empty.");
            }

            // Only names found in the repository get a value check. For any other name the result
            // is null, which counts as valid. The untrimmed value is passed.
            var headerName = header.Name?.Trim();
            var headerInfo = HeaderRepository.Headers.FirstOrDefault(info => info.Name == headerName);
            return headerInfo?.Validate(header.Value);
        }

        public override bool OnOKPressed()
        {
            // Trimming here makes the stored name and value match the trimmed forms that
            // validation checked.
            header.Name = header.Name?.Trim();
            header.Value = header.Value?.Trim();

            return base.OnOKPressed();
        }
    }
}
