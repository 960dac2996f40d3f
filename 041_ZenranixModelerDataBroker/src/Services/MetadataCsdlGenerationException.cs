/*
 * Exception for a failed CSDL write that keeps the EDM errors as a list, along with the model
 * being written. Message puts each error in the form message[code] (at location), joined by
 * commas, after a fixed header line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.OData.Edm;
using Microsoft.OData.Edm.Validation;
using IEdmModel = Microsoft.OData.Edm.IEdmModel;
using IEdmSchemaElement = Microsoft.OData.Edm.IEdmSchemaElement;

namespace Zenranix.Modeler.DataBroker.Services {
	public class MetadataCsdlGenerationException : Exception {
		public IReadOnlyList<EdmError> Errors { get; }
		public IEdmModel GeneratedModel { get; }
		public override string Message { get; }

		public MetadataCsdlGenerationException(EdmModel edmModel, IEnumerable<EdmError> errors) {
			Errors = errors.ToList();
			GeneratedModel = edmModel;
			var errorString = string.Join(", ", Errors.Select(e => $"{e.ErrorMessage}[{e.ErrorCode}] (at {e.ErrorLocation})").ToList());
			Message = $"Unable to write metadata. Errors:\r\n" + errorString;
		}
	}
}
