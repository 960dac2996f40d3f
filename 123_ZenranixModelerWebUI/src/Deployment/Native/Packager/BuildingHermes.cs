/*
 * Compiles a JavaScript bundle to Hermes bytecode by starting the hermesc binary shipped with the
 * react-native package under the Node directory, choosing the binary by operating system. The
 * bundle is compiled in place, with the same path as both input and output, and a source map is
 * requested. The full command line is logged before the process starts, and Dispose releases the
 * process handle.
 */
using System.Runtime.InteropServices;
using System;
using System.Diagnostics;
using System.IO;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility.Processes;

namespace Zenranix.Modeler.WebUI.Deployment.Native.Packager;

internal class BuildingHermes : IDisposable
{
    private readonly IProcessRunner processRunner;
    private readonly string bundlePath;
    private readonly IProject project;
    private readonly StreamWriter logWriter;
    private Process? process;

    public BuildingHermes(IProcessRunner processRunner, IProject project, string bundlePath, StreamWriter logWriter)
    {
        this.processRunner = processRunner;
        this.bundlePath = bundlePath;
        this.project = project;
        this.logWriter = logWriter;
    }

    public void Build()
    {
        var arguments = $"--emit-binary " +
                        $"--out \"{bundlePath}\" " +
                        $"\"{bundlePath}\" " +
                        $"--output-source-map " +
                        $"--w";
        // Run CLI
        var fileName = Path.Combine("win64-bin", "hermesc.exe");
        // The Windows binary is the default, and Linux or macOS replace it with their own build.
        if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
        {
            fileName = Path.Combine("linux64-bin", "hermesc");
        }
        if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
        {
            fileName = Path.Combine("osx-bin", "hermesc");
        }
        var file = Path.Combine(Locations.NodeDir, "node_modules", "react-native", "sdks", "hermesc", fileName);

        logWriter.WriteLine(file + " " + arguments);

        var processInfo = new ProcessInfo
        {
            Arguments = arguments,
            FileName = file,
            WorkingDirectory = NativePackager.WorkingDirectory(project)
        };
        // The process runs in the native packager's working directory for this project.
        process = processRunner.CreateProcess(processInfo);
        // Build only starts the process and returns without waiting for it to exit.
        process.Start();
    }

    public void Dispose()
    {
        process?.Dispose();
        GC.SuppressFinalize(this);
    }
}
