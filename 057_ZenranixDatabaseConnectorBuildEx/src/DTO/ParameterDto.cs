/*
 * Describes one query parameter, with all members nullable. Value is read and written by
 * RawJsonConverter instead of Newtonsoft's default handling.
 */
using Zenranix.DatabaseConnector.Library.Utilities;
using Newtonsoft.Json;

namespace Zenranix.DatabaseConnector.BuildExtension.DTO
{
	public class ParameterDto
	{
		public string? Name { get; set; }
		public string? DataType { get; set; }
		public string? SqlDataType { get; set; }

		[JsonConverter(typeof(RawJsonConverter))]
		public object? Value { get; set; }
		public string? ParameterMode { get; set; }
		public string? DatabaseParameterName { get; set; }
	}
}
