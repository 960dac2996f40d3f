[assembly: System.Reflection.AssemblyTitleAttribute("Zenranix.Modeler.Extension.Loader")]
[assembly: System.Reflection.AssemblyVersionAttribute("9.2.0.20531")]
