/*
 * Identifies a service by application id and name. Matching compares both values
 * case-insensitively through StringUtil.
 */
using System;
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DataHub.Catalog
{
	public readonly struct ServiceDescriptor
	{
		public ServiceDescriptor([NotNull] string applicationId, [NotNull] string serviceName)
		{
			ApplicationId = applicationId;
			ServiceName = serviceName;
		}

		[NotNull]
		public string ApplicationId { get; }
		[NotNull]
		public string ServiceName { get; }

		public bool Matches(string applicationId, string serviceName)
		{
			return StringUtil.EqualsIgnoreCase(ApplicationId, applicationId)
			       && StringUtil.EqualsIgnoreCase(ServiceName, serviceName);
		}

		public bool IsEqualTo(ServiceDescriptor other)
		{
			return Matches(other.ApplicationId, other.ServiceName);
		}

		/// <summary>
		/// Equality goes through IsEqualTo, so descriptors that differ only in letter case count as
		/// equal.
		/// </summary>
		public static IEqualityComparer<ServiceDescriptor> EqualityComparer { get; } = new GenericEqualityComparer<ServiceDescriptor>(
			(c1, c2) => c1.IsEqualTo(c2), null);
	}
}
