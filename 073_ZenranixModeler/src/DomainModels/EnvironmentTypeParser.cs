/*
 * Maps an environment label to EnvironmentType, ignoring case; null and unrecognised labels fall
 * through to Unknown.
 */
using System;

namespace Zenranix.Modeler.DomainModels;
public static class EnvironmentTypeParser
{
	public static EnvironmentType FromString(string s)
	{
		switch (s?.ToLower())
		{
			case "production":
				return EnvironmentType.Production;

			case "non-production":
				return EnvironmentType.NonProduction;

			case "sandbox":
				return EnvironmentType.Sandbox;

			// The "free app" label gives the same Sandbox result.
			case "free app":
				return EnvironmentType.Sandbox;
		}

		return EnvironmentType.Unknown;
	}
}
