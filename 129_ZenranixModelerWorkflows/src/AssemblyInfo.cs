using System.Reflection;

[assembly: AssemblyTitle("Zenranix.Modeler.Workflows")]
