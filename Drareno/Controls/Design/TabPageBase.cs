/*
 * Base tab page that raises ContentValidChanged only when its overall validity actually changes.
 */
using System;
using System.Windows.Forms;
using Drareno.Controls;
using Drareno.Plotting;

namespace Drareno.Controls.Design
{
        public abstract class TabPageBase : MagicTabPage
        {
                /// <summary>
                /// Last reported validity; because it starts true, a page that is invalid fires the
                /// event on its first check.
                /// </summary>
                private bool _valid;

                public abstract bool ContentValid { get; }

                public TabPageBase()
                {
                        _valid = true;
                }

                public event EventHandler ContentValidChanged;

                public abstract void Apply();

                protected void OnContentValidChanged(Object sender, EventArgs e)
                {
                        // Example: with two invalid children, one becoming valid leaves
                        // ContentValid false, so no event is raised.
                        bool valid = ContentValid;
                        if(valid != _valid)
                        {
                                _valid = valid;
                                if(ContentValidChanged != null)
                                {
                                        ContentValidChanged(this, EventArgs.Empty);
                                }
                        }
                }
        }
}
