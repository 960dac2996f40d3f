using System;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Core.View.Clipboard
{
    /// <summary>
    /// The clipboard holds objects that were copied by the user to be further reused, within the same Studio Pro process or even across. <br />
    /// A given clipboard type holds at most 1 set of data. 
    /// If the clipboard holds something (e.g. after a copy operation) and another copy operation is executed with the same clipboard type, the data will be overwritten. <br />
    /// As a consequence, multiple pasting operations are possible, with the same copied data.
    /// </summary>
    public interface IClipboard
    {
        /// <summary>
        /// Puts some text in the OS clipboard (global access)
        /// </summary>
        void SetText(string text);

        /// <summary>
        /// Copies objects to the Studio Pro clipboard.
        /// </summary>
        /// <param name="clipboardType">String indicating the type of copy performed. This must be same same used in the corresponding 
        /// <see cref="GetSingleObjectFromClipboard(string, IStorageObject)"/> call and for <see cref="HasData(string)"/>.</param>
        /// <param name="originModule">Module where the objects are located</param>
        /// <param name="content">All objects in a collection that will be part of the copy operation.</param>
        void SetClipboard(string clipboardType, IModule originModule, IEnumerable<IDocumentObject> content);
        /// <summary>
        /// Copies objects associated to views to the Studio Pro clipboard.
        /// </summary>
        /// <param name="content">Describes the nature of the copy operation.</param>
        void SetClipboard(string clipboardType, IModule originModule, IEnumerable<IDocumentObjectView> content);

        /// <summary>
        /// A variant of <see cref="SetClipboard(string, IModule, IEnumerable{IDocumentObject})"/> that sets the clipboard to a set of
        /// generic <see cref="IStorageObject"/> _without_ views.
        /// </summary>
        void SetClipboardWithFiles(string clipboardType, IModule originModule, IEnumerable<IStorageObject> content, IDictionary<IStorageObject, byte[]> fileMapping);
        /// <summary>
        /// Checks if there are objects copied in the clipboard for the specific clipboard type
        /// </summary>
        bool HasData(string clipboardType);

        /// <summary>
        /// Gets any text directly stored in the OS clipboard (global access)
        /// </summary>
        string GetText();

        /// <summary>
        /// Gets the list of <see cref="IStorageObject" /> accompanied by their associated files.
        /// </summary>
        (IEnumerable<IStorageObject> Objects, Dictionary<IStorageObject, byte[]> FileMap) GetObjectsAndFilesFromClipboard(
            string clipboardType, IProject targetProject);

        /// <summary>
        /// Gets a single object from the clipboard.
        /// </summary>
        IStorageObject GetSingleObjectFromClipboard(string clipboardType, IStorageObject container);

        /// <summary>
        /// Gets the Views within the clipboard.
        /// </summary>
        /// <remarks>
        /// This call will fail when there's no <see cref="ClipboardDocumentWithViews"/> type within in it (e.g. as a
        /// content within the clipboard).
        /// </remarks>
        ClipboardDocumentWithViews GetViewsFromClipboard(string clipboardType, IProject targetProject);

        /// <summary>
        /// Tests a paste into container without pasting. Use the same clipboardType as the copy,
        /// since each type holds its own single data set. The callback lets the caller apply extra
        /// rules to the stored object.
        /// </summary>
        bool CanPasteObjectFromClipboard(string clipboardType, IStorageObject container,
            Func<IStorageObject, bool> canPasteCallback);

        /// <summary>
        /// Counterpart for view-based content, read as a ClipboardDocumentWithViews for
        /// targetProject. GetViewsFromClipboard fails when no such document is stored, so check
        /// here first rather than relying on that failure. The callback again adds caller-specific
        /// rules.
        /// </summary>
        bool CanPasteViewsFromClipboard(string clipboardType, IProject targetProject,
            Func<ClipboardDocumentWithViews, bool> canPasteCallback);
    }
}
