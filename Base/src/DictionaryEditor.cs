using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Base
{
    /// <summary>
    /// This UI Type Editor will bring up a Dictionary editor form so the user can make modifications
    /// to the dictionary entries.  It's a little ugly, but fortunately the user rarely has to look
    /// at them...
    /// </summary>
    public class DictionaryEditor : UITypeEditor
    {
        public DictionaryEditor()
        {
        }

        /// <summary>
        /// Gets a value indicating whether this editor should display its own custom user interface in the properties window itself.
        /// </summary>
        /// <param name="context">An ITypeDescriptorContext that can be used to gain additional context information.</param>
        /// <returns>
        /// true if the editor needs to draw a small representative picture of the value in the properties window; otherwise, false.
        /// </returns>
        public override Boolean GetPaintValueSupported(ITypeDescriptorContext context)
        {
            // No preview image is drawn next to the value in the property grid.
            return false;
        }

        /// <summary>
        /// Gets the editor style used by the EditValue method.
        /// </summary>
        /// <param name="context">An ITypeDescriptorContext that can be used to gain additional context information.</param>
        /// <returns>
        /// A UITypeEditorEditStyle value that indicates the style of editor used by the EditValue method. If the UITypeEditor does not support this method, then GetEditStyle will return None.
        /// </returns>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // Modal style gives the property grid a "..." button that opens the dialog from
            // EditValue.
            return UITypeEditorEditStyle.Modal;
        }

        /// <summary>
        /// Edits the specified object's value using the editor style indicated by the GetEditStyle method.
        /// </summary>
        /// <param name="context">An ITypeDescriptorContext that can be used to gain additional context information.</param>
        /// <param name="provider">An IServiceProvider that this editor can use to obtain services.</param>
        /// <param name="value">The object to edit.</param>
        /// <returns>
        /// The new value of the object, or the unchanged value if the dialog was not confirmed.
        /// </returns>
        public override Object EditValue(ITypeDescriptorContext context, IServiceProvider provider, Object value)
        {
            IWindowsFormsEditorService editorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            // Without the editor service no dialog can be shown, so the edit ends with null.
            if (editorService == null)
            {
                return null;
            }

            // The cast requires the edited value to be a Dictionary<string, string>.
            // SerializableDictionary<string, string> passes because it derives from it. Any other
            // type throws InvalidCastException.
            DictionaryEditorForm editor = new DictionaryEditorForm((Dictionary<string, string>)value);
            // Only an OK result returns the form's dictionary; any other result keeps the value
            // as it was.
            if (editorService.ShowDialog(editor) == DialogResult.OK)
                return editor.Dictionary;

            return value;
        }
    }
}
