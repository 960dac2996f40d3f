/*
 * Decides how far the running modeler supports one catalog service and builds the message shown
 * for it. The constructor first checks whether any entity source handler accepts the service: by
 * identifier type when one is set, by ContractType otherwise. It then compares the modeler's
 * display version with the service's minimum and recommended versions. The support level and
 * message are computed once, at construction, and do not change afterwards.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Common;
using System;
using System.Linq;
using System.Collections.Generic;

namespace Zenranix.Modeler.DataHub.Catalog {
	public class DataHubServiceSupport {
		private readonly IModelerVersionProvider modelerVersionProvider;
		private readonly bool canHandleContractType;

		public DataHubServiceSupport(IModelerVersionProvider modelerVersionProvider, IEnumerable<IDataHubEntitySourceServiceHandler> entitySourceServiceHandlers, DataHubServiceData serviceData) {
			this.modelerVersionProvider = modelerVersionProvider;
			
			canHandleContractType = serviceData.ServiceIdentifierType == null ? 
				entitySourceServiceHandlers.Any(handler => handler.CanHandle(serviceData.ContractType)) :
				entitySourceServiceHandlers.Any(handler => handler.CanHandle(serviceData.ServiceIdentifierType));
			MinimumVersion = serviceData.MinimumVersion;
			RecommendedVersion = serviceData.RecommendedVersion;

			// Order matters: GetSupportLevel reads the version properties set just above, and
			// GetNotSupportedMessage switches on SupportLevel, so it must come second.
			SupportLevel = GetSupportLevel();
			NotSupportMessage = GetNotSupportedMessage();
		}

		public SupportLevel SupportLevel { get; }
		public string NotSupportMessage { get; }
		[CanBeNull]
		public string? MinimumVersion { get; }
		[CanBeNull]
		public string? RecommendedVersion { get; }

		public bool IsEqualTo(DataHubServiceSupport other) {
			// A null other gives false; otherwise compares the computed level and message plus
			// both version strings.
			return other != null && SupportLevel == other.SupportLevel && NotSupportMessage == other.NotSupportMessage &&
					 MinimumVersion == other.MinimumVersion && RecommendedVersion == other.RecommendedVersion;
		}

		private SupportLevel GetSupportLevel() {
			// Development builds skip every version check, so only handler support decides the
			// level.
			if (modelerVersionProvider.IsDevelopmentVersion()) {
				return canHandleContractType ? SupportLevel.Full : SupportLevel.None;
			}
			
			if (!canHandleContractType) {
				return SupportLevel.None;
			}
			
			// Example: display 9.24.0 with minimum 9.20 and recommended 10.0 gives Partial;
			// display 9.18 with minimum 9.20 gives None. Version strings that System.Version
			// cannot parse throw here.
			var currentStudioProVersion = new Version(modelerVersionProvider.GetDisplayVersion());
			if (!string.IsNullOrEmpty(MinimumVersion) && currentStudioProVersion < new Version(MinimumVersion!)) {
				return SupportLevel.None;
			}
			
			if (!string.IsNullOrEmpty(RecommendedVersion) && currentStudioProVersion < new Version(RecommendedVersion!)) {
				return SupportLevel.Partial;
			}

			return SupportLevel.Full;
		}

		private bool HideVersions() {
			// True when there is no minimum version or in a development build. Otherwise true only
			// when no handler accepts the service and either the modeler already meets the minimum
			// or the recommended version is below it.
			if (string.IsNullOrEmpty(MinimumVersion) || modelerVersionProvider.IsDevelopmentVersion()) {
				return true;
			}
			var currentStudioProVersion = new Version(modelerVersionProvider.GetDisplayVersion());
			var requiredVersion = new Version(MinimumVersion!);
			var recommendedVersionLowerThanMinimumRequired = !string.IsNullOrEmpty(RecommendedVersion) && new Version(RecommendedVersion!) < requiredVersion;
			return !canHandleContractType && (currentStudioProVersion >= requiredVersion || recommendedVersionLowerThanMinimumRequired);
		}

		private string GetNotSupportedMessage() {
			switch (SupportLevel) {
				case SupportLevel.Full:
					return "";
				case SupportLevel.Partial:
					// Partial is only returned when RecommendedVersion is non-empty, so it always
					// appears in this text.
					return "This service has features that are not supported in this version of Studio Pro. Upgrade to " + RecommendedVersion + " to use all features of the service.";
				default:
					if (HideVersions()) {
						return "This service is not supported in this version of Studio Pro.";
					}

					if (HideRecommendedVersion) {
						return "To use this service Studio Pro " + MinimumVersion + " and above is required.";
					}

					return "To use this service Studio Pro " + MinimumVersion + " and above is required. We recommend you upgrade to " + RecommendedVersion + ".";
			}
		}

		private bool HideRecommendedVersion =>
			string.IsNullOrEmpty(RecommendedVersion) || new Version(RecommendedVersion!) <= new Version(MinimumVersion!);
	}
}
