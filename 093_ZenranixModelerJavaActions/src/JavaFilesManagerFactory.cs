using System;
using System.Collections.Generic;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.JavaActions
{
	/// <summary>
	/// Each manager gets every provider factory.
	/// </summary>
	[Service]
	internal class JavaFilesManagerFactory : IJavaFilesManagerFactory
	{
		private readonly IEnumerable<IJavaFilesProviderFactory> javaFilesProviderFactories;

		public JavaFilesManagerFactory([NotNull] IEnumerable<IJavaFilesProviderFactory> javaFilesProviderFactories)
		{
			// Fails early instead of when a manager is created.
			if (javaFilesProviderFactories == null)
			{
				throw new ArgumentNullException("javaFilesProviderFactories");
			}
			this.javaFilesProviderFactories = javaFilesProviderFactories;
		}

		public IJavaFilesManager CreateJavaFilesManager(IProject project)
		{
			// The manager takes the project on each call (ICodeFilesManager), so one per project needs no project of its own.
			return new JavaFilesManager(javaFilesProviderFactories);
		}
	}
}
