/*
 * Describes a tree column's header, resizing, editing and width, with visibility supplied as a
 * function. Init connects the column to a mouse handler.
 */
using System;
using Eto.Drawing;
using Zenranix.Common;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.Controls.Tree
{
    public interface ITreeColumn
    {
        LocalizableString HeaderText { get; }

        bool Resizable { get; }
        bool Editable { get; }
        TreeColumnWidth Width { get; }

        /// <summary>
        /// A Func rather than a bool, so visibility is worked out anew at each call.
        /// </summary>
        Func<bool> GetVisibility { get; }

        void Init(ITreeControlMouseHandler mouseHandler);
    }
}
