/*
 * Lets the user pick a cloned Developer App directory, choose Android and/or iOS, and package the
 * exported native pages into that directory. Choosing a directory checks it for the expected
 * subfolders, and that check together with whether a task is running decides if the Bundle button
 * is enabled. Pressing Bundle exports the pages, starts one packager task per selected platform
 * and stores their combined task. When that finishes, the continuation clears the task, marks the
 * run done and rebuilds the form so the status labels change.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.WebUI.Deployment.Native
{
    public class BundleNativeDialog : DefaultFormSpec
    {
        public override string Title => "Bundle Native App";
        private readonly INativePackager packager;
        private string devAppDirectory = "";
        private readonly Action exportNativePages;
        private bool validDevAppDirectory = false;
        /// <summary>
        /// Combined packaging task while a run is in progress, otherwise null; it disables the
        /// Bundle button and shows the progress label on rebuild.
        /// </summary>
        private Task bundling = null;
        bool bundleAndroid = false;
        bool bundleIOS = false;
        bool doneBundling = false;
        
        
        public BundleNativeDialog(INativePackager packager, Action exportNativePages)
        {
            this.packager = packager;
            this.exportNativePages = exportNativePages;
        }

        public override IEnumerable<ButtonSpec> GetButtons(IUIFrameworkForm form)
        {
            yield return new CancelButton("Close", true, false, true, false);
        }

        public override void CollectControls(IGroup grp, IUIFrameworkForm form)
        {
            grp.AddDirectoryPicker("Developer App directory", "Select the directory where the Developer App is cloned. This is the directory that contains the 'package.json' file.")
                .Get(() => devAppDirectory)
                .Set(v =>
                {
                    devAppDirectory = v;
                    // Valid only when all three subfolders exist, so a directory with ios and
                    // android but no node_modules keeps the button disabled.
                    validDevAppDirectory = Directory.Exists(Path.Combine(devAppDirectory, "ios"))
                                           && Directory.Exists(Path.Combine(devAppDirectory, "android"))
                                           && Directory.Exists(Path.Combine(devAppDirectory, "node_modules"));
                });
            
            grp.AddCheckBox("Android").Get(() => bundleAndroid).Set(v => bundleAndroid = v);
            grp.AddCheckBox("iOS").Get(() => bundleIOS).Set(v => bundleIOS = v);
            
            
            grp.AddLabel("Instructions for iOS after a bundle has been created:\n\n" +
                         "1. Open the Developer App in Xcode.\n" +
                         "2. In the menu select Product > Scheme > ShellApp.\n" +
                         "3. Optionally select Product > Scheme > Edit Scheme... and select 'Release' in the Build Configuration.\n" +
                         "4. Run!");
            
            grp.AddLabel("Instructions for Android after a bundle has been created:\n\n" +
                         "1. Open the Developer App in Android Studio.\n" +
                         "2. In the menu select View > Tool Windows > Build Variants.\n" +
                         "3. For the Module 'app' select 'shellappDebug'.\n" +
                         "4. Run!");

            grp.AddButton("Bundle", () =>
            {
                // Clears the result of an earlier run so the done label is not shown again on a
                // later rebuild.
                doneBundling = false;
                // Pages are exported before either packager task starts.
                exportNativePages();
                // Unselected platforms keep an already completed task, so WhenAll waits only for
                // the selected ones; with neither box checked the run completes at once and still
                // reports done.
                var iosTask = Task.CompletedTask;
                var androidTask = Task.CompletedTask;

                if (bundleIOS)
                {
                    iosTask = packager.BundleIOS(Path.Combine(devAppDirectory, "ios", "ShellApp", "Bundle"));    
                }

                if (bundleAndroid)
                {
                    var shellapp = Path.Combine(devAppDirectory, "android", "app", "src", "shellapp");
                    androidTask = packager.BundleAndroid(
                        Path.Combine(shellapp, "assets"),
                        Path.Combine(shellapp, "res")
                    );
                }

                // The continuation has no task options, so it runs after both tasks end, even if
                // one of them fails.
                bundling = Task.WhenAll(iosTask, androidTask).ContinueWith(_ =>
                {
                    bundling = null;
                    doneBundling = true;
                    // Rebuilding re-runs CollectControls, which reads the updated fields to
                    // re-enable the button and swap the labels.
                    form.RebuildContents();
                });
            }).Enabled(bundling == null && validDevAppDirectory)
              .Width(180);

            if (bundling != null)
            {
                grp.AddLabel("Creating a bundle, this might take several minutes...");
            }

            if (doneBundling)
            {
                grp.AddLabel("Done bundling! You can now create the apps using the developerapp projects.");
            }
        }
    }
}
