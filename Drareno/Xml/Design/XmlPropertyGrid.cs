using System;
using System.Windows.Forms;

using Drareno.Logging;
using Drareno.Xml.Design;

namespace Drareno.Xml.Design
{
    /// <summary>
    /// This class works around two design-time issues:
    /// 1) The selected item is reset after a property value changes.
    /// 2) The selected tab resets when selected object changes.
    ///
    /// Unfortunately, the item selected event is tricky.  It's not
    /// fired when the value is changed in the editor, since it's
    /// not proper in the browser metaphor (where +/- is expand/collapse).
    /// So in this case selection must be handled on the outside.
    /// </summary>
    public class XmlPropertyGrid : System.Windows.Forms.PropertyGrid
    {
        /// <summary>
        /// Reselects the ancestors bottom-up and then the edited item, so the selection survives
        /// the grid's refresh after an edit.
        /// </summary>
        protected override void OnPropertyValueChanged(PropertyValueChangedEventArgs e)
        {
            GridItem gi = this.SelectedGridItem;
            try
            {
                GridItem temp = gi;
                while (temp != null)
                {
                    temp.Select();
                    temp = temp.Parent;
                }
            }
            catch (ArgumentException) // attempt to modify locked object
            {}

            // Runs even if the ancestor walk was cut short by the exception.
            gi.Select();
            base.OnPropertyValueChanged(e);
        }

        protected override void OnPropertyTabChanged(PropertyTabChangedEventArgs e)
        {
            // Setting the object to null and back makes the grid rebuild its rows for the new tab.
            object obj = this.SelectedObject;
            this.SelectedObject = null;
            this.SelectedObject = obj;
            base.OnPropertyTabChanged(e);
        }
	}
}
