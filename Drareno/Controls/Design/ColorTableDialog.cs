/*
 * Dialog for editing a ColorTable: an interpolation mode, a minimum and a maximum color, and a set
 * of numeric keys that each map to a color. The ColorTable setter loads a table into the controls
 * and into a private sorted map, and the key combo's items mirror that map's keys. The getter
 * builds a new table from the current controls and the map. Typing a new number in the key combo
 * adds it with an empty color once the combo validates. Selecting a key shows its color, and
 * picking a color stores it under the selected key. OK stays disabled while a key is being typed
 * or while the value combo reports invalid content.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using Drareno.Controls;
using Drareno.Drawing;
using Drareno.Util;

namespace Drareno.Controls.Design
{
	/// <summary>
	/// Summary description for ColorTableDialog.
	/// </summary>
	public class ColorTableDialog : Form
	{
		#region Members

		/// <summary>
		/// True from the moment the key combo gains focus until its text validates. While it is
		/// set, OK stays disabled, so an unconfirmed key cannot be accepted.
		/// </summary>
		bool _keyEntered;
		/// <summary>
		/// Working copy of the entries, mapping each key to its Color and kept in key order. Its
		/// keys are mirrored one-for-one as keyCombo items, so every add or remove must touch both.
		/// </summary>
		SortedList _map;

		#endregion
		private Drareno.Controls.Design.MapModeCombo modeCombo;
		private Drareno.Controls.Design.ColorCombo minColCombo;
		private Drareno.Controls.Design.ColorCombo maxColCombo;
		private Drareno.Controls.Design.ColorCombo valCombo;
		private Drareno.Controls.TextComboBox keyCombo;
		private System.Windows.Forms.Button ok;
		private System.Windows.Forms.Button delete;
		
		#region Constructors

		public ColorTableDialog()
		{
			_keyEntered = false;
			_map = new SortedList();
			System.Windows.Forms.Label modeLabel = new System.Windows.Forms.Label();
			this.modeCombo = new Drareno.Controls.Design.MapModeCombo();
			System.Windows.Forms.Label minColLabel = new System.Windows.Forms.Label();
			this.minColCombo = new Drareno.Controls.Design.ColorCombo();
			System.Windows.Forms.Label maxColLabel = new System.Windows.Forms.Label();
			this.maxColCombo = new Drareno.Controls.Design.ColorCombo();
			System.Windows.Forms.GroupBox selectGroup = new System.Windows.Forms.GroupBox();
			System.Windows.Forms.Label keyLabel = new System.Windows.Forms.Label();
			this.keyCombo = new Drareno.Controls.TextComboBox();
			this.delete = new System.Windows.Forms.Button();
			System.Windows.Forms.Label valLabel = new System.Windows.Forms.Label();
			this.valCombo = new Drareno.Controls.Design.ColorCombo();
			this.ok = new System.Windows.Forms.Button();
			System.Windows.Forms.Button cancel = new System.Windows.Forms.Button();
			selectGroup.SuspendLayout();
			this.SuspendLayout();
			// 
			// modeLabel
			// 
			modeLabel.Location = new System.Drawing.Point(8, 8);
			modeLabel.Size = new System.Drawing.Size(144, 24);
			modeLabel.Name = "modeLabel";
			modeLabel.Text = "Interpolation Mode:";
			modeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// modeCombo
			// 
			this.modeCombo.Location = new System.Drawing.Point(152, 8);
			this.modeCombo.Size = new System.Drawing.Size(120, 24);
			// 
			// minColLabel
			// 
			minColLabel.Location = new System.Drawing.Point(8, 48);
			minColLabel.Size = new System.Drawing.Size(144, 24);
			minColLabel.Name = "minColLabel";
			minColLabel.Text = "Minimum Color:";
			minColLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// minColCombo
			// 
			this.minColCombo.Location = new System.Drawing.Point(152, 48);
			this.minColCombo.Size = new System.Drawing.Size(120, 24);
			// 
			// maxColLabel
			// 
			maxColLabel.Location = new System.Drawing.Point(8, 88);
			maxColLabel.Size = new System.Drawing.Size(144, 24);
			maxColLabel.Name = "maxColLabel";
			maxColLabel.Text = "Maximum Color:";
			maxColLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// maxColCombo
			// 
			this.maxColCombo.Location = new System.Drawing.Point(152, 88);
			this.maxColCombo.Size = new System.Drawing.Size(120, 24);
			// 
			// selectGroup
			// 
			selectGroup.Controls.Add(keyLabel);
			selectGroup.Controls.Add(this.keyCombo);
			selectGroup.Controls.Add(this.delete);
			selectGroup.Controls.Add(valLabel);
			selectGroup.Controls.Add(this.valCombo);
			selectGroup.Location = new System.Drawing.Point(16, 128);
			selectGroup.Size = new System.Drawing.Size(248, 88);
			selectGroup.Name = "selectGroup";
			selectGroup.Text = "Entries:";
			selectGroup.TabStop = false;
			// 
			// keyLabel
			// 
			keyLabel.Location = new System.Drawing.Point(8, 24);
			keyLabel.Size = new System.Drawing.Size(64, 24);
			keyLabel.Name = "keyLabel";
			keyLabel.Text = "Key:";
			keyLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// keyCombo
			// 
			this.keyCombo.Location = new System.Drawing.Point(72, 24);
			this.keyCombo.Size = new System.Drawing.Size(120, 24);
			this.keyCombo.Sorted = true;
			this.keyCombo.SelectedIndexChanged += new System.EventHandler(this.OnSelectedKeyChanged);
			this.keyCombo.Enter += new System.EventHandler(this.OnEnterKey);
			this.keyCombo.Validating += new System.ComponentModel.CancelEventHandler(this.OnValidatingKey);
			// 
			// delete
			// 
			this.delete.Location = new System.Drawing.Point(208, 24);
			this.delete.Size = new System.Drawing.Size(24, 24);
			this.delete.Image = Drareno.Icons.IconLoader.LoadImage("Exit.ico");
			this.delete.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.delete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			// Delete and value editing stay disabled until at least one key exists;
			// UpdateValueCombo enables them.
			this.delete.Enabled = false;
			// 
			// valLabel
			// 
			valLabel.Location = new System.Drawing.Point(8, 56);
			valLabel.Size = new System.Drawing.Size(64, 24);
			valLabel.Name = "valLabel";
			valLabel.Text = "Value:";
			valLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// valCombo
			// 
			this.valCombo.Location = new System.Drawing.Point(72, 56);
			this.valCombo.Size = new System.Drawing.Size(121, 24);
			this.valCombo.Enabled = false;
			this.delete.Click += new System.EventHandler(this.OnClickDelete);
			this.valCombo.ContentValidChanged += new System.EventHandler(this.OnContentValidChanged);
			this.valCombo.SelectedIndexChanged += new System.EventHandler(this.OnSelectedValueChanged);
			// 
			// ok
			// 
			this.ok.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.ok.Location = new System.Drawing.Point (44, 224);
			this.ok.Size = new System.Drawing.Size (80, 28);
			this.ok.Name = "ok";
			this.ok.Text = "OK";
			// 
			// cancel
			// 
			cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			cancel.Location = new System.Drawing.Point(156, 224);
			cancel.Size = new System.Drawing.Size(80, 28);
			cancel.Name = "cancel";
			cancel.Text = "cancel";
			// 
			// ColorTableDialog
			// 
			this.Controls.Add(modeLabel);
			this.Controls.Add(this.modeCombo);
			this.Controls.Add(minColLabel);
			this.Controls.Add(this.minColCombo);
			this.Controls.Add(maxColLabel);
			this.Controls.Add(this.maxColCombo);
			this.Controls.Add(selectGroup);
			this.Controls.Add(this.ok);
			this.Controls.Add(cancel);
			// Enter and Esc trigger OK and Cancel, which close the form with their DialogResult.
			this.AcceptButton = this.ok;
			this.CancelButton = cancel;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.AutoScale = false;
			this.ClientSize = new System.Drawing.Size(282, 262);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Name = "ColorTableDialog";
			this.Text = "Edit Color Table...";
			selectGroup.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		#region Accessors

		public ColorTable ColorTable
		{
			get
			{
				// Builds a new table on every read. Entries are added in ascending key order
				// because SortedList enumerates that way.
				ColorTable t = new ColorTable();

				t.Mode = (ColorTable.MapMode)modeCombo.SelectedItem;
				t.MinColor = minColCombo.Color;
				t.MaxColor = maxColCombo.Color;

				foreach (DictionaryEntry de in _map)
				{
					// Keys are stored as double; OnValidatingKey adds them that way.
					t.Add((double)de.Key, (Color)de.Value);
				}

				return t;
			}
			set
			{
				// A null assignment loads the defaults of a new ColorTable instead.
				if (value == null)
				{
					value = new ColorTable();
				}

				modeCombo.SelectedItem = value.Mode;
				minColCombo.Color = value.MinColor;
				maxColCombo.Color = value.MaxColor;

				// Text and selection are cleared before the items, so no stale key stays shown or
				// selected after the rebuild.
				keyCombo.Text = "";
				keyCombo.SelectedIndex = -1;
				_map.Clear();
				keyCombo.Items.Clear();
				foreach (DictionaryEntry de in value.Elements)
				{
					_map.Add(de.Key, de.Value);
					keyCombo.Items.Add(de.Key);
				}
				// Selects the first key, if there is one, so OnSelectedKeyChanged loads its color.
				// It also enables or disables delete and value editing.
				UpdateValueCombo();
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// OK is enabled only when the value combo reports valid content and no key edit is
		/// pending.
		/// </summary>
		void UpdateOkButton()
		{
			ok.Enabled = valCombo.ContentValid && !_keyEntered;
		}

		/// <summary>
		/// With at least one key, selects the first and enables delete and value editing. With no
		/// keys, disables both, so neither can be used without a selected key.
		/// </summary>
		void UpdateValueCombo()
		{
			bool valMode = keyCombo.Items.Count > 0;

			if (valMode)
			{
				keyCombo.SelectedIndex = 0;
			}

			delete.Enabled = valMode;
			valCombo.Enabled = valMode;
		}

		#endregion

		#region Events

		void OnSelectedValueChanged(object sender, EventArgs e)
		{
			Color col = valCombo.Color;

			// Stores the chosen color under the selected key, replacing any earlier color for it.
			_map[keyCombo.SelectedItem] = col;
		}

		void OnSelectedKeyChanged(object sender, EventArgs e)
		{
			object key = keyCombo.SelectedItem;
			// A null selection, or a value that is not a Color, leaves the value combo unchanged.
			// A newly added key holds Color.Empty, which loads like any other color.
			object val = (key != null) ? _map[key] : null;

			if (val is Color)
			{
				valCombo.Color = (Color)val;
			}
		}

		/// <summary>
		/// Runs when focus leaves the key combo. Empty text passes unchanged. Any other text must
		/// parse to a number that is not NaN, or validation is cancelled.
		/// </summary>
		void OnValidatingKey(object sender, CancelEventArgs e)
		{
			bool empty = keyCombo.Text.Length < 1;
			double db = Strings.ParseDouble(keyCombo.Text);

			if (empty || !Double.IsNaN(db))
			{
				// An unknown key goes into both the items and the map with an empty color.
				// Example: with keys 0 and 1, typing 0.5 adds it; UpdateValueCombo first selects
				// 0, then the next step selects 0.5 so its empty color shows.
				if (!empty && !_map.Contains(db))
				{
					keyCombo.Items.Add(db);

					_map.Add(db, Color.Empty);
					UpdateValueCombo();
				}

				keyCombo.SelectedItem = db;

				// Only a successful validation clears the pending-key flag, which lets OK enable
				// again.
				_keyEntered = false;
				UpdateOkButton();
			}
			else
			{
				// Cancelling keeps focus in the key combo. The flag stays set, so OK stays
				// disabled.
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Entering the key combo marks a key edit as pending and disables OK until validation
		/// succeeds.
		/// </summary>
		void OnEnterKey(object sender, EventArgs e)
		{
			_keyEntered = true;
			UpdateOkButton();
		}

		void OnClickDelete(object sender, EventArgs e)
		{
			// Needs a selected key. Delete is enabled only while keys exist, and UpdateValueCombo
			// selects one whenever they do.
			double key = (double)keyCombo.SelectedItem;

			_map.Remove(key);
			keyCombo.Items.Remove(key);
			// Reselects the first remaining key, or disables delete and value editing once the
			// last key is removed.
			UpdateValueCombo();
		}

		/// <summary>
		/// Re-evaluates OK whenever the value combo's validity changes.
		/// </summary>
		void OnContentValidChanged(object sender, EventArgs e)
		{
			UpdateOkButton();
		}

		#endregion
	}
}
