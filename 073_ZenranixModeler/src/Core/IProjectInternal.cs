/*
 * Internal project view adding security internals, a post-processing step and a redeclared
 * StructureChanged.
 */
using System;
using Zenranix.Modeler.Projects.Security;

namespace Zenranix.Modeler.Core
{
	internal interface IProjectInternal : IProject
	{
		IProjectSecurityInternal SecurityInternal { get; }

		new event Action StructureChanged;

		void Postprocess();
	}
}
