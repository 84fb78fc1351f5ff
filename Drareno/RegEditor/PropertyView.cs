/*
 * Shows one registered service in a tab page, as a property grid and a reflection tree. Update
 * puts the object in the grid and rebuilds the tree from the registered type and the object. The
 * first root lists the type's interfaces and members without values. The second root holds the
 * object in its Tag and shows member values read by reflection. Subtrees are filled when a node
 * expands and cleared when it collapses. The menu items filter which member kinds are listed, and
 * the remembered _type and _service let a menu toggle rebuild the tree.
 */
using System;
using System.Reflection;
using System.Resources;
using System.ComponentModel;
using System.Windows.Forms;
using Drareno.Icons;
using Drareno.Serial;
using Drareno.Logging;

namespace Drareno.RegEditor 
{
    /// <summary>
    /// Implements a tab page displaying the service property browser.
    /// </summary>
    internal partial class PropertyView : TabPage
    {
        /// <summary>
        /// Declare enumeration type with indices to node icons in the image list.
        /// </summary>
        private enum Icons
        {
            /// <summary>
            /// Each value is used directly as a node image index and counts up from Class = 0, so
            /// ReadOnly is 5 and Error is 9; reordering the entries changes which icon each node
            /// gets.
            /// </summary>
            Class = 0,
            Interface,
            Method,
            Event,
            Indexer, 
            ReadOnly,
            ReadWrite,
            WriteOnly,
            Attribute,
            Error
        };
        /// <summary>
        /// The shared instance of an empty attribute collection.
        /// </summary>
        static readonly AttributeCollection BROWSE_ALL;
        /// <summary>
        /// The control displaying the static properties of the current service.
        /// </summary>
        PropertyGrid grid;
        TreeView treeView;
        ComboBox combo;
        ImageList images;
        Label label;
        Controls.IconMenuItem showProps;
        Controls.IconMenuItem showFields;
        Controls.IconMenuItem showEvents;
        Controls.IconMenuItem showMethods;
        Controls.IconMenuItem showAttrib;
        RegEditor _regEdit;
        object _service;
        Type _type;
        /// <summary>
        /// Initialize environment.
        /// </summary>
        static PropertyView()
        {
            Attribute[] atts = new Attribute[0];
            BROWSE_ALL = new AttributeCollection(atts);
        }
        /// <summary>
        /// RegEditor fills this combo with one entry per registered service, in the same order as
        /// its own type and service lists, so a combo index maps straight back to those lists.
        /// </summary>
        internal ComboBox ServiceCombo { get { return combo; } }

        /// <summary>
        /// Flips the clicked item's check mark and rebuilds the tree from the remembered type and
        /// service, so the new filter applies at once; before the first Update, _service is null
        /// and nothing is rebuilt.
        /// </summary>
        void OnClickMenu(Object source, EventArgs args)
        {
            MenuItem item = source as MenuItem;
            if (item != null) {
                item.Checked = !item.Checked;
                InitTreeView(_type, _service);
            }
        }
        private void OnSelectedIndexChanged(Object source, EventArgs args)
        {
            // The selected index goes back to RegEditor, which looks up the type and object at
            // that index and calls Update.
            _regEdit.UpdateComboBox(combo.SelectedIndex);
        }
        /// <summary>
        /// The label shows the registered type's name, which can differ from the object's runtime
        /// class shown in the second root.
        /// </summary>
        internal void Update(Type type, object serv)
        {
            grid.SelectedObject = serv;
            InitTreeView(type, serv);
            label.Text = type.FullName;
        }
        void InitTreeView(Type type, object source)
        {
            // A null source leaves the tree and the remembered type and service as they were.
            if (source != null) {
                // Remembered so a later menu toggle can rebuild the same view.
                _type = type;
                _service = source;
                treeView.Nodes.Clear();
                int index = (int)Icons.Interface;
                // The text is replaced by InsertInterfaceChilds with the type name followed by its
                // interface list.
                TreeNode iRootNode = new TreeNode(type.Name, index, index);
                treeView.Nodes.Add(iRootNode);
                InsertInterfaceChilds(iRootNode, type);
                index = (int)Icons.Class;
                // The text joins the runtime class and the registered type, e.g. "Foo: IBar". The
                // Tag marks this node as an object whose members can be read.
                TreeNode rootNode = new TreeNode(source.GetType().Name + ": " + type.Name, index, index);
                rootNode.Tag = source;
                treeView.Nodes.Add(rootNode);
                // Only one level is filled here; deeper levels are filled on expansion.
                InsertChilds(rootNode);
            }
        }
        void OnExpandNode(Object source, TreeViewCancelEventArgs args)
        {
            // Refilling each child as well gives the children their own children, so they show an
            // expand marker before they are opened.
            if (args.Node.Tag != null) {
                InsertChilds(args.Node);
                foreach (TreeNode node in args.Node.Nodes) {
                    InsertChilds(node);
                }
            }
        }
        void OnCollapseNode(Object source, TreeViewEventArgs args)
        {
            // Only the grandchildren are dropped, so the node keeps its visible children and the
            // next expansion rebuilds the rest.
            if (args.Node.Tag != null) {
                foreach (TreeNode node in args.Node.Nodes) {
                    node.Nodes.Clear();
                }
            }
        }
        void InsertChilds(TreeNode node)
        {
            // An untagged node, such as a collection container or a write-only property, is not
            // rebuilt; the call recurses into its existing children, which may be tagged element
            // nodes.
            Object item = node.Tag;
            if (item == null) {
                foreach (TreeNode child in node.Nodes) {
                    InsertChilds(child);
                }
                return;
            }
            node.Nodes.Clear();
            Type type = item.GetType();
            int index = (int)Icons.Attribute;
            // The first child lists the TypeAttributes flags of the object's runtime class.
            TreeNode atts = new TreeNode(type.Attributes.ToString(), index, index);
            node.Nodes.Add(atts);
            InsertCustomAttributes(type, node);

            // Including GetField and GetProperty lets the same flags drive InvokeMember, so one
            // call reads a member by name whether it is a field or a property.
            BindingFlags allFlags = BindingFlags.Public|BindingFlags.Instance|BindingFlags.GetField|BindingFlags.GetProperty;
            BindingFlags pubFlags = BindingFlags.Public|BindingFlags.Instance;
            MemberInfo[] mInfos = type.GetMembers(allFlags);
            foreach (MemberInfo mInfo in mInfos) {
                // When a menu item is unchecked, its info stays null, so the member matches
                // neither branch below and is skipped; methods and events also fall through here.
                PropertyInfo pInfo = showProps.Checked ? mInfo as PropertyInfo : null;
                FieldInfo fInfo = showFields.Checked ? mInfo as FieldInfo : null;
                if (mInfo.Name.IndexOf("__") >= 0) {
                    continue;
                }
                // An indexed property cannot be read without arguments, so it is only listed.
                if (fInfo != null || (pInfo != null && pInfo.CanRead)) {
                    if (pInfo != null && pInfo.GetIndexParameters().Length > 0) {
                        index = (int)Icons.Indexer;
                        TreeNode indexNode = new TreeNode(pInfo.ToString(), index, index);
                        node.Nodes.Add(indexNode);
                        InsertCustomAttributes(mInfo, indexNode);
                    }
                    else {
                        try {
                            // A throwing getter or field read lands in the catch below. The value
                            // becomes the node's Tag, so expanding it shows the value's own
                            // members.
                            Object val = type.InvokeMember(mInfo.Name, allFlags, null, item, null);
                            String txt = val != null ? val.ToString() : "<null>";
                            // Fields have no pInfo and so always get the ReadWrite icon.
                            index = (pInfo != null && ! pInfo.CanWrite) ? (int)Icons.ReadOnly : (int)Icons.ReadWrite;
                            TreeNode propNode = new TreeNode(mInfo.ToString() + ": " + txt, index, index);
                            propNode.Tag = val;
                            node.Nodes.Add(propNode);
                            // In this branch a non-null pInfo is always readable, so this only
                            // tells properties from fields. A collection-valued getter adds one
                            // node per element and loses its Tag.
                            if (pInfo != null && pInfo.CanRead) {
                                MethodInfo getter = pInfo.GetGetMethod();
                                InsertMethodItems(item, propNode, getter);
                            }
                            InsertCustomAttributes(mInfo, propNode);
                        }
                        catch(Exception) {
                            index = (int)Icons.Error;
                            TreeNode errNode = null;
                            if (pInfo != null) {
                                errNode = new TreeNode("Error: " + pInfo.ToString(), index, index);
                            }
                            else {
                                // Here pInfo is null, so the member must be the field that passed
                                // the check above.
                                errNode = new TreeNode("Error: " + fInfo.ToString(), index, index);
                            }
                            node.Nodes.Add(errNode);
                        }
                    }
                }                   
                else if (pInfo != null && ! pInfo.CanRead && pInfo.CanWrite) {
                    index = (int)Icons.WriteOnly;
                    TreeNode propNode = new TreeNode(pInfo.PropertyType.FullName + " " + mInfo.Name, index, index);
                    propNode.Tag = null;
                    node.Nodes.Add(propNode);
                    InsertCustomAttributes(mInfo, propNode);
                }
            }
            if (showEvents.Checked) {
                index = (int)Icons.Event;
                EventInfo[] eInfos = type.GetEvents(pubFlags);
                foreach (EventInfo eInfo in eInfos) {
                    TreeNode eventNode = new TreeNode(eInfo.ToString(), index, index);
                    node.Nodes.Add(eventNode);
                    InsertCustomAttributes(eInfo, eventNode);
                }
            }
            if (showMethods.Checked) {
                index = (int)Icons.Method;
                MethodInfo[] mthInfos = type.GetMethods(pubFlags);
                foreach (MethodInfo mthInfo in mthInfos) {
                    // The match is anywhere in the name, not only at the start, so a method such
                    // as "reget_value" is hidden as well.
                    if (mthInfo.Name.IndexOf("get_") >= 0 || mthInfo.Name.IndexOf("set_") >= 0 ||
                        mthInfo.Name.IndexOf("add_") >= 0 || mthInfo.Name.IndexOf("remove_") >= 0) {
                        continue;
                    }
                    TreeNode methodNode = new TreeNode(mthInfo.ToString(), index, index);
                    node.Nodes.Add(methodNode);
                    try {
                        // Listing a method can run it: parameterless collection-returning methods
                        // are invoked. If one throws, the node stays but gets the error icon.
                        InsertMethodItems(item, methodNode, mthInfo);
                    }
                    catch(Exception) {
                        methodNode.ImageIndex = (int)Icons.Error;
                        methodNode.SelectedImageIndex = (int)Icons.Error;
                    }
                    InsertCustomAttributes(mthInfo, methodNode);
               }
            }
        }
        void InsertCustomAttributes(Type type, TreeNode node)
        {
            if (showAttrib.Checked) {
                int index = (int)Icons.Attribute;
                // Passing true includes inherited attributes. Each attribute node is tagged, so it
                // expands into the attribute's own members.
                object[] atts = type.GetCustomAttributes(true);
                foreach (object att in atts) {
                    TreeNode attNode = new TreeNode(att.ToString(), index, index);
                    node.Nodes.Add(attNode);
                    attNode.Tag = att;
                }
            }
        }
        void InsertCustomAttributes(MemberInfo info, TreeNode node)
        {
            if (showAttrib.Checked) {
                int index = (int)Icons.Attribute;
                object[] atts = info.GetCustomAttributes(true);
                foreach (object att in atts) {
                    TreeNode attNode = new TreeNode(att.ToString(), index, index);
                    node.Nodes.Add(attNode);
                    attNode.Tag = att;
                }
            }
        }
        /// <summary>
        /// Only parameterless methods are invoked. Any array type matches the first case, the
        /// return type must be exactly IEnumerable for the second, and anything assignable to
        /// IEnumerator matches the third. In each case the parent's Tag is cleared, so expansion
        /// recurses into the element nodes instead of rebuilding the parent.
        /// </summary>
        void InsertMethodItems(object item, TreeNode child, MethodInfo m)
        {
            if (m.GetParameters().Length == 0) {
                if (typeof(Array).IsAssignableFrom(m.ReturnType)) {
                    Array array = m.Invoke(item, Type.EmptyTypes) as Array;
                    if (array != null) {
                        foreach (object o in array) {
                            // A null element is shown as "<null>" and stays untagged.
                            TreeNode idxNode = new TreeNode(o != null ? o.GetType().FullName + " " + o.ToString() : "<null>");
                            idxNode.Tag = o;
                            child.Nodes.Add(idxNode);
                        }
                    }
                    child.Tag = null;
                }
                else if (typeof(System.Collections.IEnumerable) == m.ReturnType) {
                    System.Collections.IEnumerable enumerable = m.Invoke(item, Type.EmptyTypes) as System.Collections.IEnumerable;
                    if (enumerable != null) {
                        foreach (object o in enumerable) {
                            TreeNode idxNode = new TreeNode(o != null ? o.GetType().FullName + " " + o.ToString() : "<null>");
                            idxNode.Tag = o;
                            child.Nodes.Add(idxNode);
                        }
                    }
                    child.Tag = null;
                }
                else if (typeof(System.Collections.IEnumerator).IsAssignableFrom(m.ReturnType)) {
                    System.Collections.IEnumerator enumerator = m.Invoke(item, Type.EmptyTypes) as System.Collections.IEnumerator;
                    if (enumerator != null) {
                        // The enumerator is walked once and not reset.
                        while (enumerator.MoveNext()) {
                            object o = enumerator.Current;
                            TreeNode idxNode = new TreeNode(o != null ? o.GetType().FullName + " " + o.ToString() : "<null>");
                            idxNode.Tag = o;
                            child.Nodes.Add(idxNode);
                        }
                    }
                    child.Tag = null;
                }
            }
        }
        void InsertInterfaceChilds(TreeNode node, Type type)
        {
            // A null type leaves the node untouched.
            if (type == null) {
                return;
            }
            bool first = true;
            // Builds e.g. "Foo: IDisposable, ICloneable"; with no interfaces the text stays "Foo".
            string txt = type.Name;
            Type[] tinter = type.GetInterfaces();
            foreach (Type t in tinter) {
                if (first) {
                    txt = txt + ": ";
                }
                else {
                    txt = txt + ", ";
                }
                first = false;
                txt = txt + t.Name;
            }
            node.Text = txt;
            node.Nodes.Clear();
            int index = (int)Icons.Attribute;
            TreeNode atts = new TreeNode(type.Attributes.ToString(), index, index);
            node.Nodes.Add(atts);

            // Only properties pass the filter below, so fields never appear under this root.
            BindingFlags allFlags = BindingFlags.Instance|BindingFlags.Public|BindingFlags.GetProperty;
            BindingFlags pubFlags = BindingFlags.Instance|BindingFlags.Public;
            if (showProps.Checked) {
                MemberInfo[] mInfos = type.GetMembers(allFlags);
                foreach (MemberInfo mInfo in mInfos) {
                    PropertyInfo pInfo = mInfo as PropertyInfo;
                    if (mInfo.Name.IndexOf("__") >= 0 || pInfo == null) {
                        continue;
                    }
                    // Indexers take precedence. Readable and writable properties keep ReadWrite,
                    // write-only ones get WriteOnly, and non-writable ones get ReadOnly.
                    index = (int)Icons.ReadWrite;
                    if (pInfo.GetIndexParameters().Length > 0) {
                        index = (int)Icons.Indexer;
                    }
                    else if (pInfo.CanWrite) {
                        if (! pInfo.CanRead) {
                            index = (int)Icons.WriteOnly;
                        }
                    }
                    else {
                        index = (int)Icons.ReadOnly;
                    }
                    TreeNode propNode = new TreeNode(pInfo.ToString(), index, index);
                    node.Nodes.Add(propNode);
                }
            }
            // Events and methods are only listed here. Nothing is invoked and no custom attributes
            // are added under this root.
            if (showEvents.Checked) {
                index = (int)Icons.Event;
                EventInfo[] eInfos = type.GetEvents(pubFlags);
                foreach (EventInfo eInfo in eInfos) {
                    TreeNode eventNode = new TreeNode(eInfo.ToString(), index, index);
                    node.Nodes.Add(eventNode);
                }
            }
            if (showMethods.Checked) {
                index = (int)Icons.Method;
                MethodInfo[] mthInfos = type.GetMethods(pubFlags);
                foreach (MethodInfo mthInfo in mthInfos) {
                    if (mthInfo.Name.IndexOf("get_") >= 0 || mthInfo.Name.IndexOf("set_") >= 0 ||
                        mthInfo.Name.IndexOf("add_") >= 0 || mthInfo.Name.IndexOf("remove_") >= 0) {
                        continue;
                    }
                    TreeNode methodNode = new TreeNode(mthInfo.ToString(), index, index);
                    node.Nodes.Add(methodNode);
                }
            }
        }
    }
}
