using System;

namespace Zenranix.Modeler.Texts
{
	/// <summary>
	/// Information about a run-time system text.
	/// </summary>
	public class SystemTextInfo
	{
		/// <summary>
		/// Creates a new <see cref="SystemTextInfo"/> instance with the given information.
		/// </summary>
		/// <param name="category">The category this system text should be presented in.</param>
		/// <param name="item">Some > shortened < text describing this system text.</param>
		/// <param name="english">The English version of this text.</param>
		/// <param name="dutch">The Dutch version of this text.</param>
		/// <param name="parameters">Additional parameters that need to be provided by the runtime.</param>
		public SystemTextInfo(string category, string item, string english, string dutch, string[] parameters)
		{
			// Values are stored as given, with no null checks.
			Category = category;
			Item = item;
			English = english;
			Dutch = dutch;
			// The caller's array is kept by reference, so later changes to it show through here.
			Parameters = parameters;
		}

		/// <summary>
		/// Constructor for text without parameters.
		/// </summary>
		public SystemTextInfo(string category, string item, string english, string dutch) : this(category, item, english, dutch, new String[0])
		{
		}
		/// <summary>
		/// The category this system text should be presented in.
		/// </summary>
		public string Category { get; }
		/// <summary>
		/// Some > shortened < text describing this system text.
		/// </summary>
		public string Item { get; }
		/// <summary>
		/// The English version of this text.
		/// </summary>
		public string English { get; }
		/// <summary>
		/// The Dutch version of this text.
		/// </summary>
		public string Dutch { get; }
		/// <summary>
		/// Additional parameters that need to be provided by the runtime.
		/// </summary>
		public string[] Parameters { get; }
	}
}
