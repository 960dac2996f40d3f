using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Storage.Mpr;

namespace Zenranix.Modeler.DocumentTemplates
{
	/// <summary>
	/// Summaries of document template elements from their stored properties, in the style of the
	/// core summaries: the caption in quotes and the attribute by its own name, e.g.
	/// "'Full name', attribute 'Name'".
	/// </summary>
	internal static class SummaryUtil
	{
		/// <param name="obj">The stored element.</param>
		/// <param name="caption">The name of its caption property (a text), if it has one.</param>
		/// <param name="attributeRef">The name of its attribute reference property, if it has one.</param>
		public static string GetSummary(MprObject obj, string caption = null, string attributeRef = null)
		{
			var parts = new List<string>();

			if (caption != null)
			{
				// The caption is a text; its first translation stands for it.
				var translation = obj.GetObject(caption)?.GetObjects("Items")?.FirstOrDefault();
				var text = (string)translation?.GetValue("Text");
				if (!string.IsNullOrEmpty(text))
				{
					parts.Add("'" + text + "'");
				}
			}

			if (attributeRef != null)
			{
				// Only the part after the last dot is shown: "Mod.Entity.Name" gives 'Name'.
				var attribute = (string)obj.GetObject(attributeRef)?.GetValue("Attribute");
				if (!string.IsNullOrEmpty(attribute))
				{
					parts.Add("attribute '" + attribute.Substring(attribute.LastIndexOf('.') + 1) + "'");
				}
			}

			return string.Join(", ", parts);
		}
	}
}
