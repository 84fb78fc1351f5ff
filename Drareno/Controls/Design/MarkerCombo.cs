/*
 * Combo listing the markers held by the shared marker service, each shown as a line of the form
 * "key: type; w=...; h=...; pen=...; filled". Init rebuilds the items together with a parallel key
 * list, so item i belongs to _keys[i]. Reading Valid parses the current text back into a key and a
 * new marker. A marker for an unused key is added to the service and the list is rebuilt, and the
 * selection moves to the parsed key.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Drareno.Controls;
using Drareno.Drawing;
using Drareno.Services;
using Drareno.Services.Drawing;
using Drareno.Util;

namespace Drareno.Controls.Design
{

	public class MarkerCombo : ContainerCombo
        {
                private IMarkerService _markers = MarkerContainer.Instance;
                private IPenService _pens = PenContainer.Instance;
                /// <summary>
                /// Keys in the same order as Items; MarkerId reads this list by position and
                /// LookupIndex searches it.
                /// </summary>
                private ArrayList _keys = new ArrayList();

                public MarkerCombo()
                {
                }

                public int MarkerId
                {
                        // Requires a selected item: SelectedIndex must index into _keys.
                        get { return (int) _keys[SelectedIndex]; }
                        // A key that is not in the list selects the first item rather than none.
                        set { SelectedIndex = LookupIndex(value); }
                }

                /// <summary>
                /// Reading this property has side effects: it may add a marker to the service,
                /// rebuild the items and change the selection.
                /// </summary>
                protected override bool Valid
                {
                        get
                        {
                                int key = ExtractKey(Text);
                                bool valid = false;
                                // Text without a leading integer and colon yields Int32.MinValue
                                // and is invalid, without touching the selection; a real key of
                                // Int32.MinValue is treated the same way.
                                if(key != Int32.MinValue)
                                {
                                        IMarker marker = Get(Text);
                                        valid = (marker != null);
                                        if(valid)
                                        {
                                                // An existing marker under the key is kept as it is;
                                                // only an unused key receives the parsed marker.
                                                if(_markers[key] == null)
                                                {
                                                        _markers[key] = marker;
                                                        Init();
                                                }
                                                MarkerId = key;
                                        }
                                        else
                                        {
                                                // If the key parsed but the description did not, the
                                                // selection moves to key 0, or to the first item
                                                // when key 0 is absent.
                                                MarkerId = 0;
                                        }
                                }
                                return valid;
                        }
                }

                protected override void Init()
                {
                        _keys.Clear();
                        Items.Clear();
                        // Items follow the order returned by GetKeyList.
                        foreach(int key in _markers.GetKeyList())
                        {
                                _keys.Add(key);
                                Items.Add(ToName(key, _markers[key]));
                        }
                }

                private int LookupIndex(int key)
                {
                        int index = 0;
                        foreach(int test in _keys)
                        {
                                if(test == key) return index;
                                ++index;
                        }
                        // Because the fallback is 0, an unknown key and the key in the first
                        // position select the same item.
                        return 0;
                }

                /// <summary>
                /// Example: key 3 with a filled 5 by 4 marker gives "3: &lt;type&gt;; w=5; h=4;
                /// pen=&lt;pen name&gt;; filled", with numbers as Strings.Format writes them and
                /// "null" when there is no pen; Get parses this same layout.
                /// </summary>
                private String ToName(int key, IMarker shape)
                {
                        StringBuilder buffer = new StringBuilder();

                        buffer.Append(key);
                        buffer.Append(": ");
                        buffer.Append(shape.MarkerId);
                        buffer.Append("; w=");
                        buffer.Append(Strings.Format(shape.Width));
                        buffer.Append("; h=");
                        buffer.Append(Strings.Format(shape.Height));
                        buffer.Append("; pen=");
                        if(shape.Pen != null)
                        {
                                buffer.Append(PenContainer.Instance.ToName(shape.Pen));
                        }
                        else
                        {
                                buffer.Append("null");
                        }

                        if(shape.Filled) buffer.Append("; filled");

                        return buffer.ToString();
                }

                private int ExtractKey(String name)
                {
                        int key = Int32.MinValue;

                        try
                        {
                                int pos = name.IndexOf(':');
                                if(pos >= 0)
                                {
                                        // Int32.Parse throws on a non-numeric prefix; that
                                        // exception, and the one a null name causes, are caught
                                        // and logged, and the sentinel is returned.
                                        key = Int32.Parse(name.Substring(0, pos));
                                }
                        }
                        catch(Exception ex)
                        {
                                Logger.LogError(this, "ExtractKey", "Unable to extract marker key", ex);
                        }

                        return key;
                }

                private IMarker Get(String name)
                {
                        IMarker marker = null;

                        if(name != null)
                        {
                                try
                                {
                                        int pos = name.IndexOf(':');
                                        if(pos >= 0)
                                        {
                                                // The key before the colon is dropped; text without
                                                // a colon is parsed whole as the description.
                                                name = name.Substring(pos + 1);
                                        }
                                        name = name.Trim();
                                        // Fields are positional: type, width, height, pen name;
                                        // any fifth field at all sets filled, whatever it says.
                                        String[] _items = name.Split(';');
        	                        MarkerId marktype = 0;
        	                        // Width and height default to 10 when their fields are absent.
        	                        float width  = 10.0f;
                	                float height = 10.0f;
        	                        Pen pen = null;
        	                        bool filled = false;
        	                        if(_items.Length >= 1)
        	                        {
                                                // Split always returns at least one element, so the
                                                // type name is always parsed; an unknown name
                                                // throws, is logged, and the method returns null.
                                                marktype = (MarkerId) Enum.Parse(typeof(MarkerId), RemovePrefix(_items[0]));
        	                        }
        	                        if(_items.Length >= 2)
        	                        {
                                                width = Strings.ParseFloat(RemovePrefix(_items[1]));
                                        }
                                        if(_items.Length >= 3)
                                        {
                                                height = Strings.ParseFloat(RemovePrefix(_items[2]));
                                        }
                                        if(_items.Length >= 4)
                                        {
                                                pen = _pens.Get(RemovePrefix(_items[3]));
                                        }
                                        if(_items.Length >= 5)
                                        {
                                                filled = true;
                                        }
                                        // The marker is created at position 0, 0; only size, type,
                                        // pen and fill come from the text.
                                        marker = new DMarkerShape(0, 0, width, height, marktype);
                                        marker.Pen = pen;
                                        marker.Filled = filled;
                                }
                                catch(Exception ex)
                                {
                                        Logger.LogError(this, "Get", "Unable to parse marker description", ex);
                                }
                        }

                        return marker;
                }

                private String RemovePrefix(String arg)
                {
                        // Everything up to the first '=' is removed, so "w=5" gives "5"; a field
                        // without '=' is only trimmed.
                        int pos = arg.IndexOf('=');
                        if(pos >= 0 && pos < arg.Length)
                        {
                                arg = arg.Substring(pos+1);
                        }
                        return arg.Trim();
                }
        }
}
