/*
 * Edits the header and cookie parameters that a published REST service passes to its
 * authentication microflow, in a grid inside a "Parameters" group box. One parameters grid is
 * created lazily and shared by CollectControls and Edit, so both work on the same grid with the
 * same restrictions.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Integration.View.Rest;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.View
{
	public class AuthenticationMicroflowParameterEditor : DefaultFormSpec
	{
		public override string Title => $"Authentication microflow arguments";
		private readonly PublishedRestService publishedRestService;
		private PublishedRestServiceOperationParametersGrid parametersGrid;

		private readonly RestOperationParameterType[] parameterTypes = new[] { RestOperationParameterType.Header, RestOperationParameterType.Cookie };

		private readonly List<DataTypeKind> allowedDataTypes = new List<DataTypeKind>
		{
			DataTypeKind.Integer,
			DataTypeKind.String,
			DataTypeKind.Boolean,
			DataTypeKind.Decimal,
			DataTypeKind.DateTime
		};

		public AuthenticationMicroflowParameterEditor(PublishedRestService publishedRestService)
		{
			this.publishedRestService = publishedRestService;
		}

		/// <summary>
		/// The grid is created on first access and then reused. It limits parameter kinds to header
		/// and cookie, limits data types to the five listed scalar kinds, and uses the same help
		/// page as HelpPageName.
		/// </summary>
		private PublishedRestServiceOperationParametersGrid ParametersGrid
		{
			get
			{
				if (parametersGrid == null)
				{
					parametersGrid = new PublishedRestServiceOperationParametersGrid(publishedRestService)
					{
						IsDataTypeAllowed = x => allowedDataTypes.Contains(x),
						HelpPage = "published-rest-authentication-parameter"
					};
					parametersGrid.ParameterTypes.AddRange(parameterTypes);
				}

				return parametersGrid;
			}
		}

		public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
		{
			// The grid rows come from the service's Parameters list through a delegate, and
			// ParametersGrid.Init sets up the grid.
			grp.AddGroupBox("Parameters")
				.Margin(top: 10)
				.AddGrid("Parameters",
					() => publishedRestService.Parameters,
					ParametersGrid.Init);
		}

		/// <summary>
		/// Opens the given parameter in the shared grid, creating the grid first if it does not
		/// exist yet.
		/// </summary>
		public void Edit(RestOperationParameter paramteOperationParameter)
		{
			ParametersGrid.Edit(paramteOperationParameter);
		}

		public override string HelpPageName
		{
			get { return "published-rest-authentication-parameter"; }
		}
	}
}
