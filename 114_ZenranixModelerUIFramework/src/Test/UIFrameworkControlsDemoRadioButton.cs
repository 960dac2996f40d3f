/*
 * Builds a demo page of radio button groups for bool, string and enum values, each bound through
 * Get/Set lambdas to properties of this object. The four bool groups share RadioBoolValue, and
 * both enum groups share RadioEnumValue, so a choice in one shows in the others. Several arguments
 * are computed from the current state when this method runs: the dependent captions, the disabled
 * enum values and the read-only flag. Changes to the selection and to the checkboxes therefore
 * take effect when the controls are collected again.
 */
using System.Linq;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.UIFramework.Test
{
    public class UIFrameworkControlsDemoRadioButton: IComponentTest
    {
        /// <summary>
        /// Starts as one of the options of the "From string" group; RadioStringValue2 likewise
        /// starts as an entry of the many-options list.
        /// </summary>
        private string RadioStringValue { get; set; } = "Green";
        private string RadioStringValue2 { get; set; } = "Silver";
        private bool RadioBoolValue { get; set; }
        private DemoEnum RadioEnumValue { get; set; }
        /// <summary>
        /// Holds one of the captions built for the "Dependent captions" group, and is reset to an
        /// empty string whenever the source color changes.
        /// </summary>
        private string RadioStringDependentValue { get; set; }
        private bool RadioEnumReadOnly { get; set; }
        private bool RadioEnumDisableSomeValue { get; set; }

        public void CollectControls(IGroup grp)
        {
            grp.AddRadioButtonsBool("Horizontal")
                .Get(() => RadioBoolValue)
                .Set(b => RadioBoolValue = b);

            grp.AddRadioButtons<string>(
                "Horizontal (many options)",
                new[]
                {
                    "Red",
                    "Green",
                    "Blue",
                    "Yellow",
                    "White",
                    "Purple",
                    "Black",
                    "Silver",
                    "Navy",
                    "Aqua",
                    "Maroon",
                    "Pink"
                },
                s => s.ToString())
                .Get(() => RadioStringValue2)
                .Set(v => RadioStringValue2 = v);

            grp.AddRadioButtonsBool("Readonly", trueCaption: "Readonly Yes", falseCaption: "Readonly No")
                .Get(() => RadioBoolValue)
                .Set(b => RadioBoolValue = b)
                .Editable(false);

            grp.AddRadioButtonsBool("Vertical", vertical: true)
                .Get(() => RadioBoolValue)
                .Set(b => RadioBoolValue = b);

            grp.AddRadioButtonsBool("Extra vertical space", vertical: true, extraVerticalSpace: 45)
                .Get(() => RadioBoolValue)
                .Set(b => RadioBoolValue = b);

            grp.AddRadioButtonsEnum<DemoEnum>("From enum")
                .Get(() => RadioEnumValue)
                .Set(v => RadioEnumValue = v);

            grp.AddRadioButtons<string>(
                    "From string",
                    new[]
                    {
                        "Red",
                        "Green",
                        "Blue"
                    },
                    s => s.ToString())
                .Get(() => RadioStringValue)
                .Set(v =>
                {
                    RadioStringValue = v;
                    // The dependent captions embed the chosen color, so a value picked earlier
                    // would no longer match any caption; for example, "Color: Green" is stale once
                    // Blue is chosen.
                    RadioStringDependentValue = "";
                });

            // Built once per collection from the current RadioStringValue, so with Blue selected
            // the first caption reads "Color: Blue".
            var dependentCaptions = new[]
            {
                "Color: " + RadioStringValue,
                "Brand",
                "Size"
            };
            grp.AddRadioButtons(
                    "Dependent captions",
                    dependentCaptions,
                    s => s.ToString())
                .Get(() => RadioStringDependentValue)
                .Set(v => RadioStringDependentValue = v);

            var enumGroupBox = grp.AddGroupBox("Dynamically disable values");
            enumGroupBox.AddCheckBox("Entire button group is read-only")
                .Get(() => RadioEnumReadOnly)
                .Set(value => RadioEnumReadOnly = value);
            enumGroupBox.AddCheckBox("Disable \"Yes\" and \"No\"")
                .Get(() => RadioEnumDisableSomeValue)
                .Set(value => RadioEnumDisableSomeValue = value);
            // With the second checkbox ticked, Yes and No are passed as disabled values; otherwise
            // an empty sequence disables nothing.
            enumGroupBox.AddRadioButtonsEnum<DemoEnum>("Enum Values",
                    disabledValues: RadioEnumDisableSomeValue ? new[] { DemoEnum.Yes, DemoEnum.No } : Enumerable.Empty<DemoEnum>())
                .Get(() => RadioEnumValue)
                .Set(value => RadioEnumValue = value)
                .Editable(!RadioEnumReadOnly)
                .ShowLabel(false);
        }
    }
}
