/*
 * Holds the outcome of one batch of deltas; FirstError stays null on success.
 */
using Zenranix.Modeler.WebEditors.Common;
using Newtonsoft.Json.Linq;

namespace Zenranix.Modeler.WebEditors.ModelServer
{
	internal class BatchResult
	{
		public string FirstError { get; set; }
	}
}
