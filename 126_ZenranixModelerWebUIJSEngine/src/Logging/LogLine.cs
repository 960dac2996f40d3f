/*
 * One entry in the log store, stamped with local time at creation; Source and Icon stay null for
 * the store's own status lines.
 */
using System;
using Eto.Drawing;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.JSEngine.Logging
{
    public class LogLine
    {
        public LogLevel Level { get; set; }
        public string Source { get; set; }
        public Image Icon { get; set; }
        public DateTime TimeStamp { get; set; } = DateTime.Now;
        public string Message { get; set; }
        public string CallStack { get; set; }
    }      
}
