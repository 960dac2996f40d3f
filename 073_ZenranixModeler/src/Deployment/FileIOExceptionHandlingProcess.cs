/*
 * Decorates an IProcess so that disk errors inside an added step end that step instead of
 * escaping. Each action runs inside CatchDiskException, where an IOException or
 * UnauthorizedAccessException shows an error dialog with the exception message and marks the step
 * cancelled; other exceptions pass through.
 */
using System;
using System.IO;
using Zenranix.Common;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.Deployment
{
    internal class FileIOExceptionHandlingProcess : ProcessWrapper
    {
        public FileIOExceptionHandlingProcess(IProcess process) : base(process)
        {
        }

        public override void AddStep(string title, bool reportsProgress, Action<IProgressInfo> action)
        {
            Process.AddStep(title, reportsProgress, info =>
            {
                if (!CatchDiskException(() => action(info)))
                {
                    info.Cancelled = true;
                }
            });
        }

        private static bool CatchDiskException(Action action)
        {
            try
            {
                action();
            }
            catch (IOException e)
            {
                FileError(e);
                return false;
            }
            catch (UnauthorizedAccessException e)
            {
                FileError(e);
                return false;
            }
            // Returning true leaves info.Cancelled alone, so a step that cancelled itself stays
            // cancelled.
            return true;
        }

        private static void FileError(Exception e)
        {
            Dialogs.Error("An error occurred while deploying." + Environment.NewLine + e.Message);
        }
    }
}
