/*
 * Derives enabled and end-of-life states from a status string and carries an end-of-life message.
 */
using System;

namespace Zenranix.Modeler.SprintrConnector.Features
{
	public class BiDiFeature: IFeature
	{
		private readonly string status;
		
		public BiDiFeature(string status, string endOfLifeMessage)
		{
			this.status = status;
			EndOfLifeMessage = endOfLifeMessage;
		}

		/// <summary>
		/// Exact, case-sensitive match, so an end-of-life status still counts as enabled.
		/// </summary>
		public bool IsEnabled => string.Equals(status, "Enabled") || IsEndOfLife;

		public bool IsEndOfLife => string.Equals(status, "EndOfLife");

        public string EndOfLifeMessage { get; }
	}
}
