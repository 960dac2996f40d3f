/*
 * Represents one analytics event of the fixed type VIEW_APP. The constructor records the profile
 * kind name and the operation result, and ToDictionary turns both into string pairs.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.Analytics
{
	public class ViewAppApplicationEvent : IApplicationEvent
    {
        private readonly string profileKindName;
        private readonly OperationResult operationResult;

        public ViewAppApplicationEvent(string profileKindName, OperationResult operationResult)
        {
            this.profileKindName   = profileKindName;
            this.operationResult = operationResult;
        }

        public string ApplicationEventType => "VIEW_APP";

        public Dictionary<string, string> ToDictionary()
        {
	        // The result is stored as the enum's caption text, not its numeric value. The profile
	        // kind name is passed through unchanged.
	        return new Dictionary<string, string> {
				{ "result", EnumUtil.GetCaption(this.operationResult) },
                { "view_profile_kind", this.profileKindName }
            };
        }
    }
}
