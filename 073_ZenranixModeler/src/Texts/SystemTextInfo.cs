using System;

namespace Zenranix.Modeler.Texts {
	/// <summary>
	/// Representation of a system text. It contains the default values for English, Dutch and the list of parameters.
	/// </summary>
	public class SystemTextInfo {
		public String Category { get; }

		public String Item { get; }

		public String English { get; }

		public String Dutch { get; }

		/// <summary>
		/// One entry per placeholder, counting from {1}.
		/// </summary>
		public String[] Parameters { get; }

		public SystemTextInfo(string category, string item, string english, string dutch, params String[] parameters) {
			this.Category = category;
			this.Item = item;
			this.English = english;
			this.Dutch = dutch;
			this.Parameters = parameters;
		}

		/// <summary>
		/// Texts without placeholders get an empty array, so Parameters.Length is 0 and never null.
		/// </summary>
		public SystemTextInfo(string category, string item, string english, string dutch) : this(category, item, english, dutch, new String[0]) {
		}
	}
}
