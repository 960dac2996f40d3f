/*
 * Models a consumed web service as a named project document holding the WSDL URL, the imported
 * description and an MTOM flag. The description stays null until one is stored; the lookups then
 * return null, IsValid is false and Check reports an error. ImportWsdl checks the URL, compiles
 * the WSDL through a compiler resolved from the service locator, and builds a new description
 * owned by this document. It turns every failure into a failed Result. It returns the new
 * description without storing it in Description, carrying over each matching service's location
 * constant from the old description.
 */
using Zenranix.Common;

namespace Zenranix.Modeler.Integration.WebServices
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Net;
	using System.Xml;

	using Zenranix.Modeler.Common;
	using Zenranix.Modeler.Core;
	using Zenranix.Modeler.Projects;
	using Zenranix.Modeler.Storage;
	using Zenranix.Modeler.Utility;
	using Zenranix.Modeler.Utility.DIContainer;

    using NLog;

	[ModelClass("WebServices", "ImportedService")]
	public class ImportedWebService : NamedDocument, IImportedWebService
	{
		private WsdlDescription description;

		public ImportedWebService(IFolder container, string name)
			: base(container, name)
		{
			WsdlUrl = "";
		    description = null;
		}

		[UsedImplicitly]
		// For EMF serialization.
		private ImportedWebService(IFolder container) : this(container, "") {}

		[ModelProperty("WsdlUrl", RetentionType.ApplicationSpecific)]
		public string WsdlUrl { get; set; }

		[ModelProperty("Description", RetentionType.ApplicationSpecific)]
		public WsdlDescription Description
		{
			get { return description; }
			// Setting a description also points its Container back at this document; null clears
			// the description without touching anything else.
			set
			{
				description = value;
				if (description != null)
				{
					description.Container = this;
				}
			}
		}

		/// <summary>
		/// The imported description (the stored Description) under the name IImportedWebService
		/// gives it.
		/// </summary>
		[Browsable(false)]
		public WsdlDescription WsdlDescription
		{
			get { return Description; }
			set { Description = value; }
		}

		IWsdlDescription IImportedWebService.WsdlDescription
		{
			get { return Description; }
			// The cast means a value of any other IWsdlDescription type throws
			// InvalidCastException.
			set { Description = (WsdlDescription)value; }
		}

		/// <summary>
		/// Whether messages to this service use MTOM encoding.
		/// </summary>
		[ModelProperty("UseMtom", RetentionType.ApplicationSpecific)]
		public bool UseMtom { get; set; }

		[UsedImplicitly]
		public Image Image
		{
			get { return ImageRegistry.Get(this); }
		}

		/// <summary>
		/// False when nothing has been imported, otherwise whatever the description reports.
		/// </summary>
		public bool IsValid
		{
			get { return description != null && description.IsValid; }
		}

		[Browsable(false)]
		public ImportedWebServiceIdentifier Identifier
		{
			// Built anew on every read from the current module identifier and document name, so it
			// follows renames and moves.
			get { return new ImportedWebServiceIdentifier(this.GetModule().Identifier, Name); }
		}

		public IOperationInfo FindOperation(string serviceName, string operationName)
		{
			return description == null ? null : description.FindOperation(serviceName, operationName);
		}

		/// <summary>
		/// Looks the operation up by name alone; null when nothing has been imported.
		/// </summary>
		public IOperationInfo FindOperation(string operationName)
		{
			return description == null ? null : description.FindOperation(operationName);
		}

		public IParameterInfo FindSimpleParameter(string serviceName, string operationName, IElementPath parameterPath, bool isHeaderParameter)
		{
			return description == null ? null : description.FindSimpleParameter(serviceName, operationName, parameterPath, isHeaderParameter);
		}

		public IParameterInfo FindComplexParameter(string serviceName, string operationName, string parameterName, bool isHeaderParameter)
		{
			return description == null ? null : description.FindComplexParameter(serviceName, operationName, parameterName, isHeaderParameter);
		}

		public override void Check(IProblems problems)
		{
			// Base checks run first, then exactly one of the two branches below adds its problems.
			base.Check(problems);

			if (description == null)
			{
				problems.AddError(ProblemDescriptions.CE0240__NO_SERVICE_DESCRIPTION_IMPORTED).At(this);
			}
			else
			{
				description.Check(problems);
			}
		}

	    public Result<WsdlDescription> ImportWsdl(string url, WsdlDescription oldWsdlDescription, List<string> messages)
		{
            // The empty check comes first so an empty URL gets its own message instead of the
            // format error.
            if (url == "")
            {
                return Result.Failure<WsdlDescription>("The WSDL URL is empty.");
            }
            // Only absolute URIs pass, so a relative path such as service.wsdl is rejected here
            // before any network access.
            if (!Uri.IsWellFormedUriString(url, UriKind.Absolute))
            {
                return Result.Failure<WsdlDescription>("The WSDL URL is not in the right format.");
            }

            WsdlDescription wsdlDescription;
		    try
		    {
                // The WSDL and its imports are compiled by the WSDL compiler service, then turned
                // into the stored description of this document.
                var compiledWsdl = ServiceLocator.ObsoleteResolve<IWsdlCompiler>().FromUrl(this.GetProject(), url);
                if (compiledWsdl.Failed)
                {
                    return Result.Failure<WsdlDescription>(compiledWsdl.Exception, compiledWsdl.ErrorMessage);
                }
                // The builder receives this document as owner and appends any import notes to the
                // caller's messages list.
                var builtDescription = WsdlDescriptionBuilder.BuildDescription(this, compiledWsdl.Value, compiledWsdl.Value.GetServicePortInfos(), null, messages);
                if (builtDescription.Failed)
                {
                    return Result.Failure<WsdlDescription>(builtDescription.Exception, builtDescription.ErrorMessage);
                }
                wsdlDescription = (WsdlDescription)builtDescription.Value;
		    }
		    catch (Exception ex)
		    {
		        // Network failures are logged and reported with the inner exception's message when
		        // there is one, otherwise the exception's own message.
		        if (ex is WebException)
		        {
		            var errorDetails = string.Format("An error occurred while retrieving the WSDL document: {0}{1}Please check your internet connection.", (ex.InnerException ?? ex).Message, Environment.NewLine);
		            var logger = LogManager.GetCurrentClassLogger();
                    logger.ErrorException(errorDetails, ex);
                    return Result.Failure<WsdlDescription>(ex, errorDetails);
		        }                
		        else if (ex is ImportWsdlException)
		        {
		            // For this exception type only the inner exception is passed on, with no extra
		            // message.
		            return Result.Failure<WsdlDescription>(ex.InnerException);
		        }
		        else
		        {
		            // Any other exception is treated as an invalid WSDL document, keeping the
		            // exception for the details.
		            var errorDetails = String.Format("The specified document does not seem to be a valid WSDL document. See the error message in Details or use an external tool such as soapUI to validate this WSDL.");
		            return Result.Failure<WsdlDescription>(ex, errorDetails);
		        }		        
		    }

			// Services are matched by name. A service found in both keeps its old location
			// constant, while services new to this import keep whatever the builder gave them.
			if (oldWsdlDescription != null)
			{
                foreach (var oldService in oldWsdlDescription.Services)
                {
                    var newService = wsdlDescription.FindService(oldService.Name);
                    if (newService != null)
                    {
                        // Keep old location
                        newService.LocationConstantId =oldService.LocationConstantId;
                    }
                }
            }
			return Result.Success(wsdlDescription);
		}

		public override string GetHelpPageName()
		{
			return "Imported+Web+Services";
		}
	}
}
