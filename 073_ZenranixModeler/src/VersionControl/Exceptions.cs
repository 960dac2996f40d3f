using System.Diagnostics.CodeAnalysis;
using System.Security.Permissions;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.VersionControl.Git;

namespace Zenranix.Modeler.VersionControl
{
}
