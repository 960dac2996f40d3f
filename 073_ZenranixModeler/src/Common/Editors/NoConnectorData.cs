namespace Zenranix.Modeler.Common.Editors {
	// This classed is used to override the result in connected documents (such as entities connected to synchronized tables)
	// with a state in which the loading of the data from the data source is actively prevented due to some reason.	
	public class NoConnectorData : IConnectorData {
		
		/// <summary>
		/// Why loading from the data source was stopped on purpose for this connected document.
		/// </summary>
		public string NoDataReason { get; }

		public NoConnectorData(string noDataReason) {
			this.NoDataReason = noDataReason;
		}
	
	}
}
