/*
 * Edits the CORS settings of a CorsConfiguration in a two-column table. Allowed origins and max
 * age each pair a radio choice with a constant selector. A null constant id means the built-in
 * default, so the two flags start from whether each id is null. Picking the default clears the id.
 * Picking the constant option leaves the id as it is, so validation blocks saving until a constant
 * is chosen. The credentials checkbox writes straight through to the configuration.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Constants;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using System;

namespace Zenranix.Modeler.Integration.View
{
    public class CorsConfigurationEditor : DefaultFormSpec
    {
        /// <summary>
        /// Edited in place: every setter below writes directly into this object.
        /// </summary>
        private readonly CorsConfiguration cors;

        /// <summary>
        /// True while allowed origins use the default; it stays in step with AllowedOriginsId being
        /// null, as set in the constructor and in the radio setter.
        /// </summary>
        private bool isDefaultOrigin = false;
        /// <summary>
        /// True while max age uses the 24-hour default; it mirrors MaxAgeId being null.
        /// </summary>
        private bool isDefaultAge = false;

        public override int Width
        {
            get { return 900; }
        }

        public override string Title
        {
            get { return "CORS settings"; }
        }

        public override string HelpPageName
        {
            get { return cors.GetHelpPageName(); }
        }

        public CorsConfigurationEditor(CorsConfiguration cors)
        {
            this.cors = cors;
            isDefaultOrigin = cors.AllowedOriginsId == null;
            isDefaultAge = cors.MaxAgeId == null;
        }

        /// <summary>
        /// Calls alternate between the columns, so each radio group in the first column sits beside
        /// its constant selector in the second, and the credentials checkbox comes last.
        /// </summary>
        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            TableSpec table = grp
                .AddTabControl()
                .AddTabPage("General")
                .AddTable();

            ColumnSpec column1 = table.AddColumn(ColumnWidth.AutoExpand);
            ColumnSpec column2 = table.AddColumn(ColumnWidth.AutoExpand);

            AddAllowedOrigins(column1);
            AddAllowedOriginConstant(column2);
            AddMaxAge(column1);
            AddMaxAgeConstant(column2);
            AddAllowCredentials(column1);
        }

        /// <summary>
        /// Choosing "All" clears AllowedOriginsId. Choosing the constant option only flips the
        /// flag, so a previously selected id is kept.
        /// </summary>
        private void AddAllowedOrigins(IGroup hostColumn)
        {
            hostColumn.AddRadioButtonsBool("Allowed origins", "All           ", "Constant (comma-separated)")
                .Get(() => isDefaultOrigin)
                .Set(isAll =>
                {
                    if (isAll)
                    {
                        cors.AllowedOriginsId = null;
                    }
                    isDefaultOrigin = isAll;
                });
        }

        /// <summary>
        /// The constant is required only while the constant option is active. For example, with
        /// isDefaultOrigin false and a null id, BlockingError gets false and reports its message.
        /// </summary>
        private void AddAllowedOriginConstant(IGroup hostColumn)
        {
            hostColumn
                .AddIdentifierSelector<ConstantIdentifier, Constant>(cors, "Origins", c => CommonSelectors.SelectDocument(cors, c, true, null, constant => InitConstantString(constant)))
                .ShowLabel(false)
                .Get(() => cors.AllowedOriginsId)
                .Set(x => cors.AllowedOriginsId = x)
                .Editable(!isDefaultOrigin)
                .Validate(() => Validation.BlockingError(isDefaultOrigin || cors.AllowedOriginsId != null, "Please select a constant for allowed origins"));
        }

        /// <summary>
        /// Same pattern as the origins radio: the default choice clears MaxAgeId, and the constant
        /// choice keeps any existing id.
        /// </summary>
        private void AddMaxAge(IGroup hostColumn)
        {
            hostColumn.AddRadioButtonsBool("Max age", "24 hours ", "Constant (seconds)")
                .Get(() => isDefaultAge)
                .Set(isAll =>
                {
                    if (isAll)
                    {
                        cors.MaxAgeId = null;
                    }
                    isDefaultAge = isAll;
                });
        }

        /// <summary>
        /// Same pattern as the origins selector, but new constants are prepared with
        /// InitConstantInt.
        /// </summary>
        private void AddMaxAgeConstant(IGroup hostColumn)
        {
            hostColumn
                .AddIdentifierSelector<ConstantIdentifier, Constant>(cors, "Max Age", c => CommonSelectors.SelectDocument(cors, c, true, null, constant => InitConstantInt(constant)))
                .ShowLabel(false)
                .Get(() => cors.MaxAgeId)
                .Set(x => cors.MaxAgeId = x)
                .Editable(!isDefaultAge)
                .Validate(() => Validation.BlockingError(isDefaultAge || cors.MaxAgeId != null, "Please select a constant for Max Age"));
        }

        private void AddAllowCredentials(IGroup hostColumn)
        {
            hostColumn.AddCheckBox("Allow credentials")
                .Get(() => cors.AllowAuthentication)
                .Set(x => cors.AllowAuthentication = x);
        }

        /// <summary>
        /// Passed to the document selector to prepare a constant: string type with a sample origin
        /// as its default value. It returns true unconditionally.
        /// </summary>
        private static bool InitConstantString(IConstant constant)
        {
            constant.DataType = DataType.String;
            constant.DefaultValue = "default.com";
            return true;
        }

        /// <summary>
        /// Integer type with a default of 86400, which is 24 × 60 × 60 seconds and matches the "24
        /// hours" default in the radio label.
        /// </summary>
        private static bool InitConstantInt(IConstant constant)
        {
            constant.DataType = DataType.Integer;
            constant.DefaultValue = "86400";
            return true;
        }
    }
}
