/*
 * Supplies summary builders for several model object types. Each SummaryEntry pairs a type with a
 * function that reads the object's stored values and returns a short readable phrase. The entries
 * are produced lazily through yield, so each one is created only when a caller enumerates the
 * sequence.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Storage.Mpr;
using Zenranix.Common.Util;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Settings;
using Zenranix.Common;

namespace Zenranix.Modeler.Projects
{
	[Service]
	internal class CoreSummaryProvider : ISummaryProvider
	{
		public IEnumerable<SummaryEntry> GetSummaries()
		{
			yield return new SummaryEntry(typeof(MemberAccess), obj =>
			{
				var attr = (string)obj.GetValue("Attribute");
				var assoc = (string)obj.GetValue("Association");

				var summary = "access of ";
				if (!string.IsNullOrEmpty(attr))
				{
					// Only the text after the last dot is kept, so "Mod.Customer.Name" gives
					// "Name". With no dot, LastIndexOf returns -1 and the whole string is kept.
					// The attribute wins when both are set. When neither is set, the result stays
					// "access of " with its trailing space.
					summary += "attribute '" + attr.Substring(attr.LastIndexOf('.') + 1) + "'";
				}
				else if (!string.IsNullOrEmpty(assoc))
				{
					summary += "association '" + assoc + "'";
				}

				return summary;
			});

			yield return new SummaryEntry(typeof(ChangeActionItem), obj =>
			{
				var attr = (string)obj.GetValue("Attribute");
				var assoc = (string)obj.GetValue("Association");

				var summary = "change";
				if (!string.IsNullOrEmpty(attr))
				{
					// The same trimming applies here, so "Mod.Order.Total" gives "change 'Total'".
					// With neither value set, the result is just "change".
					summary += " '" + attr.Substring(attr.LastIndexOf('.') + 1) + "'";
				}
				else if (!string.IsNullOrEmpty(assoc))
				{
					summary += " '" + assoc + "'";
				}

				return summary;
			});

			yield return new SummaryEntry(typeof(ActionActivity), obj =>
			{
				var action = obj.GetObject("Action");
				if (action == null)
				{
					return "action activity";
				}

				// The nested action's own summary is reused, so the text depends on whichever
				// entry covers that action's type.
				return action.GetSummary(true) + " activity";
			});

			yield return new SummaryEntry(typeof(ActionActivityDefaultColor), obj => StringUtil.DeCamelCase((string)obj.GetProperty("BackgroundColor").Value, false));

			yield return new SummaryEntry(typeof(Language), obj => $"language '{Language.FromCode((string)obj.GetValue("Code")).Description}'");
		}
	}
}
