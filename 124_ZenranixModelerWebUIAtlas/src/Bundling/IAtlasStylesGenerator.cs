/*
 * Contract for compiling a project's theme SCSS: one-off dev and production compiles, the last dev
 * result, a compiled-theme event, and starting or stopping a watcher.
 */
using System;
using System.Threading.Tasks;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.Atlas.Bundling
{
    public interface IAtlasStylesGenerator
    {
        void ResetResult();
        Task<Result> CompileDevScss(IProject project, bool forceCompile);
        Task<Result> CompileProdScss(IProject project);

        Task<Result> LastDevCompileResult { get; }

        event Action? DevThemeCompiled;

        void StartWatching(IProject project);
        void StopWatching();
        bool IsWatching { get; }
    }
}
