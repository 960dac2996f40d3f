/*
 * Abstract base describing how a REST operation's response is handled, holding an undo-aware
 * status code and content type that start at 200 and "application/json". Subclasses decide the
 * response's data type.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
	[SelectableElement]
	[ModelClass("Rest", "RestOperationResponseHandling", SdkName = "Rest$RestOperationResponseHandling")]
	public abstract class RestOperationResponseHandling : DocumentObject<IDocumentObject>
	{
		public const int DEFAULT_STATUS_CODE = 200;
		public const string DEFAULT_CONTENT_TYPE = "application/json";

		readonly UndoAware<int> _statusCode;
		readonly UndoAware<string> _contentType;

		[ModelProperty("StatusCode", RetentionType.Internal, SdkName = "statusCode")]
		public int StatusCode
		{
			get
			{
				return _statusCode.Value;
			}
			set
			{
				_statusCode.Value = (value);
			}
		}

		[ModelProperty("ContentType", RetentionType.Internal, SdkName = "contentType")]
		public string ContentType
		{
			get
			{
				return _contentType.Value;
			}
			set
			{
				_contentType.Value = (value);
			}
		}

		/// <summary>
		/// Each subclass decides which data type the response maps to.
		/// </summary>
		public abstract DataType DataType { get; }

		protected RestOperationResponseHandling(IDocumentObject container) : base(container)
		{
			// New instances start with the defaults, so a response is 200 with JSON content unless
			// changed.
			_statusCode = new UndoAware<int>(this, DEFAULT_STATUS_CODE);
			_contentType = new UndoAware<string>(this, DEFAULT_CONTENT_TYPE);
		}

		public override string GetHelpPageName()
		{
			return "consumed-rest-service";
		}
	}
}
