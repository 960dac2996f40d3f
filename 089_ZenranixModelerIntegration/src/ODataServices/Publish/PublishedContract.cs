/*
 * Holds a published service's contract: a ServiceFeed child plus three text documents for
 * metadata, OpenAPI and GraphQL, each starting empty.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using System;

namespace Zenranix.Modeler.Integration.ODataServices.Publish
{
	[ModelClass("ODataPublish", "PublishedContract", IndependentProperties = true, SdkName = "ODataPublish$PublishedContract")]
	public sealed class PublishedContract : DocumentObject<IDocumentObject>
	{
		public const string DEFAULT_METADATA = "";
		public const string DEFAULT_OPEN_API = "";
		public const string DEFAULT_GRAPH_QL = "";
		/// <summary>
		/// Always set, because the constructor creates one and the setter rejects null.
		/// </summary>
		private ServiceFeed serviceFeed;
		private string metadata;
		private string openApi;
		private string graphQL;

		public PublishedContract(IDocumentObject container) : base(container)
		{
			serviceFeed = new ServiceFeed(this);
			metadata = "";
			openApi = "";
			graphQL = "";
		}

		[ModelProperty("ServiceFeed", RetentionType.Cache, SdkName = "serviceFeed")]
		public ServiceFeed ServiceFeed
		{
			get { return serviceFeed; }
			set
			{
				// A null feed throws, so ServiceFeed is never null.
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}

				serviceFeed = value;
				// The assigned feed is re-parented to this contract.
				value.Container = this;
			}
		}

		[ModelProperty("Metadata", RetentionType.Cache, SdkName = "metadata")]
		public string Metadata
		{
			get => metadata;
			set => metadata = value;
		}

		[ModelProperty("OpenApi", RetentionType.Cache, SdkName = "openApi")]
		public string OpenApi
		{
			get => openApi;
			set => openApi = value;
		}

		[ModelProperty("GraphQL", RetentionType.Cache, SdkName = "graphQL")]
		public string GraphQL
		{
			get => graphQL;
			set => graphQL = value;
		}
	}
}
