/*
 * Supplies data for a tab demo: sixteen animal names, the first four repeated at the end, an empty
 * list for labels and a prefix for new tab names.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.UIFramework.Test {
	internal class TabControlDemoModel {

		public List<string> TabsList { get; } = new List<string> {
			"Antelope",
			"Black Bear",
			"Chameleon",
			"Dusky Dolphin",
			"Eagle",
			"Falcon",
			"Grasshopper",
			"Hamster",
			"Iguana",
			"Jaguar",
			"Kangaroo",
			"Lizard",
			"Antelope",
			"Black Bear",
			"Chameleon",
			"Dusky Dolphin"
		};

		public List<string> DynamicLabels { get; } = new List<string>();

		public string NewTabPrefix { get; set; } = "New Tab";
	}
}
