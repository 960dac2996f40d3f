/*
 * Holds two display-format enums: how a date value is shown, and whether an enumeration value is
 * shown as text or as an image.
 */
using System.ComponentModel;
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using System;

namespace Zenranix.Modeler.WebUI.Forms.Common {
    public enum DateFormat {
        Date,
        Time,
        /// <summary>
        /// The Description attribute gives this member the label "Date and time".
        /// </summary>
        [Description("Date and time")]
        DateTime,
        Custom
    }

    public enum EnumFormat {
        Text,
        Image
    }
}
