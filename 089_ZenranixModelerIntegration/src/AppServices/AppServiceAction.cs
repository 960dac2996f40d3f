/*
 * Models one action of a consumed app service. It carries a name, caption, description and icon,
 * and points at a microflow by identifier only. Its identity is built from the owning service's
 * identifier plus Name, and its microflow and parameters are looked up again on each read rather
 * than stored.
 */
using System.Drawing;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Integration.AppServices;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.MicroFlows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.Integration.AppServices
{
	[ModelClass("AppServices", "AppServiceAction")]
	public class AppServiceAction : DocumentObject<IConsumedAppService>, IAppServiceAction
	{
		#region Constructors

		[UsedImplicitly]
		public AppServiceAction(IConsumedAppService container) : base(container)
		{
			// Both constructors leave every text property as an empty string rather than null.
			Name = string.Empty;
			ImageString = string.Empty;
			Caption = string.Empty;
			Description = string.Empty;
		}

		public AppServiceAction(IConsumedAppService container, string name, IMicroflow microflow)
			: this(container)
		{
			Name = name;
			// Without a microflow the action keeps the Unknown return type and MicroflowId stays
			// unset.
			ReturnType = DataType.Unknown;

			if (microflow != null)
			{
				MicroflowId = microflow.Identifier;
				ReturnType = microflow.ReturnType;
			}
		}

		#endregion

		[ModelProperty("QualifiedName", RetentionType.Derived)]
		public string QualifiedName
		{
			get { return Identifier.ToString(); }
		}

		[ModelProperty("Microflow", RetentionType.ByIdentifier)]
		public MicroflowIdentifier MicroflowId { get; private set; }

		public IMicroflow Microflow
		{
			// Resolved from MicroflowId on every access; Parameters checks the result against
			// null.
			get { return MicroflowId.ApplyResolve(this); }
		}

		[ModelProperty("ReturnType")]
		public DataType ReturnType { get; private set; }

		#region Identifiers

		public Identifier<IAppServiceAction> TypedIdentifier
		{
			// Built from Name, so changing Name changes both this identifier and QualifiedName.
			get { return new AppServiceActionIdentifier(Container.TypedIdentifier, Name); }
		}

		public Identifier Identifier
		{
			get { return TypedIdentifier; }
		}

		[ModelProperty("Name")]
		public string Name { get; private set; }

		#endregion

		[ModelProperty("ImageString", RetentionType.Local)]
		public string ImageString { get; set; }

		public Image Image
		{
			// Falls back to the built-in hammer image whenever decoding ImageString yields null.
			get { return ImageUtil.FromBase64String(ImageString) ?? Resources.hammer; }
		}

		[ModelProperty("Caption")]
		public string Caption { get; set; }

		[ModelProperty("Description")]
		public string Description { get; set; }

		public IEnumerable<IAppServiceActionParameter> Parameters
		{
			get
			{
				var parameters = new List<IAppServiceActionParameter>();
				var microflowParameters = Microflow != null ? Microflow.GetParameters() : null;
				// A new list is built on each read; it is empty when the microflow does not
				// resolve or has no parameters.
				if (microflowParameters == null || !microflowParameters.Any()) return parameters;

				foreach (var microflowParameter in microflowParameters)
				{
					// IDs come from the action ID and parameter name, so they are the same on
					// every read.
					var parameter = new AppServiceActionParameter(this, microflowParameter.Name, microflowParameter.Type) {ID = GuidUtil.Create(ID, microflowParameter.Name + "ActionParameterID")};
					parameters.Add(parameter);
				}
				return parameters;
			}
		}

		void IHasUsages.CollectUsages(UsagesInfo usages)
		{
			// Reports the microflow reference so that usage lookups find this action.
			usages.AddUsage(this, MicroflowId);
		}
	}
}
