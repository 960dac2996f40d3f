/*
 * Lets the user enter a string length through a Limited/Unlimited radio pair and a whole-number
 * stepper from 1 to 10000. Choosing Unlimited hides the stepper row. `Value` turns the pair into a
 * nullable length, where null means unlimited.
 */
using Eto.Drawing;
using Eto.Forms;
using Zenranix.BusinessEvents.SyviNor.EtoComponents;
using Zenranix.StudioPro.ExtensionsAPI.Model;

namespace Zenranix.BusinessEvents.SyviNor.AsyncApiService.Service
{
    class MaxLengthControl
    {
        /// <summary>
        /// The stepper is reset to 200 each time the control switches from unlimited back to
        /// limited.
        /// </summary>
        private const double DefaultLimitedValue = 200;
        private readonly NumericStepper numberControl = new NumericStepper { MinValue = 1, MaxValue = 10000, DecimalPlaces = 0, ID = "MaxLength", Value = DefaultLimitedValue };
        private StackLayout numberControlRow;
        private readonly RadioButton limitedRadioButton = new RadioButton { Text = "Limited" };
        private readonly RadioButton unlimitedRadioButton = new RadioButton { Text = "Unlimited" };

        public StackLayout Control { get; set; }

        public int? Value
        {
            // When neither radio button is checked, as on a new instance, this counts as limited
            // and returns the stepper value of 200.
            get => IsUnlimited ? default(int?) : (int)numberControl.Value;
            set
            {
                // Switching back to limited first resets the stepper to 200, and the next line
                // then overwrites it with the given value.
                IsUnlimited = !value.HasValue;
                if (value.HasValue)
                {
                    numberControl.Value = value.Value;
                }
            }
        }

        private bool IsUnlimited
        {
            get => unlimitedRadioButton.Checked == true;
            set
            {
                // Needs `numberControlRow`, which `Init` creates in the constructor, so this
                // setter cannot run earlier.
                if (IsUnlimited && !value)
                {
                    numberControl.Value = DefaultLimitedValue;
                }

                unlimitedRadioButton.Checked = value;
                limitedRadioButton.Checked = !value;
                numberControlRow.Visible = !value;
            }
        }

        public MaxLengthControl()
        {
            this.Control = Init();
        }

        StackLayout Init()
        {
            // Each handler sets the same target state from its own button, so a toggle lands in a
            // consistent state whichever of them fires.
            limitedRadioButton.CheckedChanged += (sender, _) => IsUnlimited = !(sender as RadioButton).Checked;
            unlimitedRadioButton.CheckedChanged += (sender, _) => IsUnlimited = (sender as RadioButton).Checked;

            StackLayout limitedRow = new StackLayout
            {
                Items =
                {
                    limitedRadioButton,
                    unlimitedRadioButton,
                },
                Orientation = Orientation.Horizontal,
            };
            numberControlRow = new StackLayout()
            {
                Items = { AddEditControls.CreateLabelAndControlRow("Max length", numberControl) },
                HorizontalContentAlignment = HorizontalAlignment.Stretch,
                Padding = new Padding(6, 6, 6, 6),
            };
            return new StackLayout
            {
                Items =
                {
                    new StackLayout()
                    {
                        Items = { AddEditControls.CreateLabelAndControlRow("Length", limitedRow) },
                        HorizontalContentAlignment = HorizontalAlignment.Stretch,
                        Padding = new Padding(6, 6, 6, 6),
                    },
                    numberControlRow,
                },
                HorizontalContentAlignment = HorizontalAlignment.Stretch,
            };
        }
    }
}
