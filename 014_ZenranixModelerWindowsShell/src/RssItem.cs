/*
 * Holds one feed entry's title, description, link and date as parsed from an RSS item.
 */
using System;

namespace Zenranix.Modeler.WindowsShell
{
	public class RssItem
	{
		public String Title { get; set; }
		public String Description { get; set; }
		public String Link { get; set; }
		public DateTime PublishDate { get; set; }
	}
}
