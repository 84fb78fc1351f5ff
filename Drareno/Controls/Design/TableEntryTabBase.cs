/*
 * Base for the row and column tabs. The left panel has an index box, a size box, a list of
 * entries, an Add button and an Items button, and the right panel is the shared entry editor.
 * Selecting through the list or typing an index routes through SelectedListIndex, which applies
 * pending edits before the list's selection changes. The list's SelectedIndexChanged then calls
 * the subclass handler, which loads the new entry. IndexValid enables or disables the editing
 * controls and, with the panel and size box, decides ContentValid.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using Drareno.Collections;
using Drareno.Controls;

namespace Drareno.Controls.Design
{
    internal abstract class TableEntryTabBase : TableTabBase
    {
        /// <summary>
        /// Integer box whose validity check also moves the list selection to the typed index.
        /// </summary>
        private class IndexBox : MagicTextBox
        {
            private TableEntryTabBase _tab;

            public IndexBox(TableEntryTabBase tab)
            {
                _tab = tab;
            }

            protected override bool Valid
            {
                get
                {
                    // Each validity check sets the list selection. Out-of-range values are
                    // rejected by the SelectedListIndex setter, which then disables the editors.
                    _tab.SelectedListIndex = base.Integer;
                    // Example: with MaxIndex 4, the value 3 is valid and 4 or -1 is not.
                    return (base.Integer >= 0 && base.Integer < _tab.MaxIndex);
                }
            }
        }
        
        /// <summary>
        /// Dialog shared across tabs; OnClickItems fills it with the current entry's items before
        /// showing it.
        /// </summary>
        private ItemsDialog                 _icd;
        /// <summary>
        /// Protected so subclasses can load the entry's width or height into it and read it back in
        /// Apply.
        /// </summary>
        protected MagicTextBox              sizeBox;
        private MagicTextBox                indexBox;
        private ListBox                     list;

        public TableEntryTabBase(ColorTableDialog dialog, ItemsDialog icd) 
			: base(dialog)
        {
            _icd					= icd;
            GroupBox					indexLabel = new GroupBox();
            indexBox					= new IndexBox(this);
            GroupBox					sizeLabel = new GroupBox();
            sizeBox						= new MagicTextBox();
            list						= new ListBox();
            Button						addButton = new Button();
            Button						itemsButton = new Button();

            this.leftPanel.Controls.Add(indexLabel);
            this.leftPanel.Controls.Add(sizeLabel);
            this.leftPanel.Controls.Add(list);
            this.leftPanel.Controls.Add(addButton);
            this.leftPanel.Controls.Add(itemsButton);
            // 
            // indexLabel
            // 
            indexLabel.Controls.Add(indexBox);
            indexLabel.Location = new System.Drawing.Point(0, 8);
            indexLabel.Size = new System.Drawing.Size(64, 56);
            indexLabel.Name = "indexLabel";
            indexLabel.Text = "Index:";
            // 
            // indexBox
            // 
            indexBox.Location = new System.Drawing.Point(8, 24);
            indexBox.Size = new System.Drawing.Size(48, 22);
            indexBox.Text = "0";
            indexBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            indexBox.Domain = TextBoxDomain.Integer;
            // 
            // sizeLabel
            // 
            sizeLabel.Controls.Add(sizeBox);
            sizeLabel.Location = new System.Drawing.Point(72, 8);
            sizeLabel.Size = new System.Drawing.Size(64, 56);
            sizeLabel.Name = "sizeLabel";
            // SizeBoxName is read here, during the base constructor, so overrides must return a
            // value that does not rely on the subclass's own fields.
            sizeLabel.Text = SizeBoxName;
            // 
            // sizeBox
            // 
            sizeBox.Location = new System.Drawing.Point(8, 24);
            sizeBox.Size = new System.Drawing.Size(48, 22);
            sizeBox.Text = "0";
            sizeBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // Any validity change of the size box is reported as a tab-level change, since
            // ContentValid depends on it.
            sizeBox.Domain = TextBoxDomain.PositiveDecimal;
            sizeBox.ContentValidChanged += new EventHandler(OnContentValidChanged);
            // 
            // list box
            // 
            list.ItemHeight = 16;
            list.Location = new System.Drawing.Point(0, 76);
            list.Size = new System.Drawing.Size(136, 288);
            list.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            // Entry loading is left to the subclass handler, which runs for every change of the
            // list's selection.
            list.SelectedIndexChanged += new EventHandler(OnSelectedListIndexChanged);
            // 
            // addButton
            // 
            addButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            addButton.Location = new System.Drawing.Point(0, 360);
            addButton.Size = new System.Drawing.Size(52, 24);
            addButton.Name = "addButton";
            addButton.Text = "Add";
            addButton.Click += new EventHandler(OnClickAdd);
            // 
            // itemsButton
            // 
            itemsButton.BackColor = System.Drawing.Color.Silver;
            itemsButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            itemsButton.Location = new System.Drawing.Point(68, 360);
            itemsButton.Size = new System.Drawing.Size(68, 24);
            itemsButton.Name = "itemsButton";
            itemsButton.Text = "Items...";
            itemsButton.Click += new EventHandler(OnClickItems);

            this.Controls.Add(leftPanel);
        }

        protected abstract string SizeBoxName { get; }
        protected abstract ITableItemCollection Items { get; }
        protected abstract int MaxIndex { get; }
        protected abstract void OnSelectedListIndexChanged(Object sender, EventArgs e);
        protected abstract void OnClickAdd(Object sender, EventArgs e);
        
        /// <summary>
        /// Reading also copies the list's index into the index box, keeping the two in step; -1
        /// means nothing is selected.
        /// </summary>
        protected int SelectedListIndex
        {
            get
            {
                indexBox.Integer = list.SelectedIndex;
                return list.SelectedIndex;
            }
            set
            {
                // A value is valid only when it names an existing list row: for 5 rows, 0 to 4.
                bool valid = (value >= 0 && value < list.Items.Count);
                if (valid && value != list.SelectedIndex)
                {
                    // Applies edits to the current entry before moving. The same value or an
                    // invalid value leaves the selection untouched.
                    Apply();
                    list.SelectedIndex = value;
                }
                IndexValid = valid;
            }
        }

        /// <summary>
        /// Stored as the list's Enabled state rather than in a separate field.
        /// </summary>
        protected bool IndexValid
        {
            get
            {
                return list.Enabled;
            }
            set
            {
                if (IndexValid != value)
                {
                    // Editors and the list are switched together, and the change notice fires only
                    // when the state really flips.
                    sizeBox.Enabled = list.Enabled = rightPanel.Enabled = value;
                    OnContentValidChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// The OK button of the owning dialog depends on this: a bad index, panel value or size
        /// disables it.
        /// </summary>
        public override bool ContentValid
        {
            get
            {
                return IndexValid && rightPanel.ContentValid && sizeBox.ContentValid;
            }
        }

        /// <summary>
        /// Rebuilds the list from the given collection and selects the first entry. On an empty
        /// collection, index 0 fails the range check and the editors are disabled.
        /// </summary>
        protected void InitList(System.Collections.ICollection coll)
        {
            list.Items.Clear();
            foreach (Object item in coll)
            {
                list.Items.Add(item);
            }
            // After Clear the selection is -1, so selecting 0 counts as a change and loads the
            // first entry.
            SelectedListIndex = 0;
        }

        /// <summary>
        /// The Items property is null when no entry has been selected yet.
        /// </summary>
        private void OnClickItems(Object sender, EventArgs e)
        {
            _icd.Items = Items;
            _icd.ShowDialog();
        }
    }
}
