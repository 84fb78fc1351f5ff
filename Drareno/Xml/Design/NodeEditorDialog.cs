/*
 * Builds the small form NodeEditor shows for choosing between adding and deleting an attribute,
 * child element or comment, and for naming it. The constructor notes which kinds the node already
 * holds, which decides what can be deleted. In Add mode the combo box takes free text checked
 * against an XML name pattern; in Delete mode it becomes a drop-down list filled from the node's
 * existing items. NodeEditor reads the outcome through ElementName, ElementType and AddElement
 * after ShowDialog returns.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Drawing;
using System.Xml;
using Drareno.Logging;

namespace Drareno.Xml.Design
{
	internal class NodeEditorDialog : Form
	{
		private static Font NORMAL = new Font("Microsoft Sans Serif", 7.8f,
			FontStyle.Regular,  GraphicsUnit.Point, 0);
		private static Font BOLD = new Font("Microsoft Sans Serif", 7.8f,
			FontStyle.Bold, GraphicsUnit.Point, 0);
		/// <summary>
		/// Accepts a letter or underscore followed by word characters, hyphens or dots, with
		/// optional colon-separated parts of the same shape: "item", "ns:item" and "my-item.v2"
		/// match, while "2item" and "a:" do not.
		/// </summary>
		private static Regex XML_NAME = new Regex(@"^[a-zA-Z_](\w|-|\.|_)*(\:[a-zA-Z_](\w|-|\.|_)*)*$");

		private RadioButton radioAdd, radioDelete;
		private RadioButton radioAttribute, radioElement, radioComment;
		private RadioButton[] radioButtons;
		private GroupBox groupText, groupAction, groupElements;
		private ComboBox comboBox;
		private Button ok;

		private XmlNode _node;
		/// <summary>
		/// Set once in the constructor; in Delete mode a kind can be chosen only if its flag is
		/// true.
		/// </summary>
		private bool _hasElements, _hasAttributes, _hasComments;

		public NodeEditorDialog(XmlNodeDescriptor nDesc)
		{
			_node = nDesc.Element.Node;
			_hasElements = false;
			_hasComments = false;
			// Every child that is not a comment sets _hasElements, text nodes too.
			foreach (XmlNode n in _node.ChildNodes)
			{
				if (n is XmlComment)
				{
					_hasComments = true;
				}
				else
				{
					_hasElements = true;
				}
			}
			// Attributes is null for nodes that are not elements, hence the null check.
			_hasAttributes = _node.Attributes != null && _node.Attributes.Count > 0;

			Panel panel = new Panel();
			Button cancel = new Button();
			ok = new Button();
			groupAction = new GroupBox();
			radioDelete = new RadioButton();
			radioAdd = new RadioButton();
			groupElements = new GroupBox();
			radioElement = new RadioButton();
			radioAttribute = new RadioButton();
			radioComment = new RadioButton();
			// The order of this array sets the fallback in EnableRadioButtons: Element first, then
			// Comment, then Attribute.
			radioButtons = new RadioButton[] {radioElement, radioComment, radioAttribute};
			groupText = new GroupBox();
			comboBox = new ComboBox();

			panel.SuspendLayout();
			groupText.SuspendLayout();
			groupElements.SuspendLayout();
			groupAction.SuspendLayout();
			this.SuspendLayout();

			//panel
			panel.BackColor = System.Drawing.SystemColors.Window;
			panel.Controls.Add(groupAction);
			panel.Controls.Add(groupElements);
			panel.Controls.Add(groupText);
			panel.Controls.Add(ok);
			panel.Controls.Add(cancel);
			panel.Dock = DockStyle.Fill;
			panel.Location = new System.Drawing.Point(0, 0);
			panel.Name = "panel";
			panel.Size = new System.Drawing.Size(288, 176);

			//groupAction
			groupAction.Controls.Add(radioDelete);
			groupAction.Controls.Add(radioAdd);
			groupAction.Location = new System.Drawing.Point(8, 0);
			groupAction.Size = new System.Drawing.Size(272, 48);
			groupAction.Name = "groupAction";
			groupAction.TabStop = false;
            
			//radioAdd
			radioAdd.FlatStyle = FlatStyle.Flat;
			radioAdd.Font = NORMAL;
			radioAdd.Location = new System.Drawing.Point(8, 16);
			radioAdd.Size = new System.Drawing.Size(120, 24);
			radioAdd.Name = "radioAdd";
			radioAdd.Text = "Add";
			radioAdd.AutoCheck = true;
			radioAdd.Checked = true;
			// Only radioAdd has a handler: both buttons share groupAction, so choosing Delete
			// unchecks Add and raises this event as well.
			radioAdd.CheckedChanged += new EventHandler(OnActionChanged);

			//radioDelete
			radioDelete.FlatStyle = FlatStyle.Flat;
			radioDelete.Font = NORMAL;
			radioDelete.Location = new System.Drawing.Point(144, 16);
			radioDelete.Size = new System.Drawing.Size(120, 24);
			radioDelete.Name = "radioDelete";
			radioDelete.Text = "Delete";
			radioDelete.AutoCheck = true;

			//groupElements
			groupElements.Controls.Add(radioElement);
			groupElements.Controls.Add(radioAttribute);
			groupElements.Controls.Add(radioComment);
			groupElements.Location = new System.Drawing.Point(8, 48);
			groupElements.Size = new System.Drawing.Size(272, 80);
			groupElements.Name = "groupElements";
			groupElements.TabStop = false;

			//radioElement
			radioElement.Checked = true;
			radioElement.FlatStyle = FlatStyle.Flat;
			radioElement.Location = new System.Drawing.Point(8, 16);
			radioElement.Size = new System.Drawing.Size(120, 24);
			radioElement.Name = "radioElement";
			radioElement.Text = "Element";
			radioElement.AutoCheck = true;
            // The Tag holds the caption that OnCheckedChanged copies into groupText.
            radioElement.Tag = "Element Name:";
			radioElement.CheckedChanged += new EventHandler(OnCheckedChanged);

			//radioAttribute
			radioAttribute.FlatStyle = FlatStyle.Flat;
			radioAttribute.Location = new System.Drawing.Point(144, 16);
			radioAttribute.Name = "radioAttribute";
			radioAttribute.Size = new System.Drawing.Size(120, 24);
			radioAttribute.Text = "Attribute";
			radioAttribute.AutoCheck = true;
            radioAttribute.Tag = "Attribute Name:";
			radioAttribute.CheckedChanged += new EventHandler(OnCheckedChanged);

			//radioComment
			radioComment.FlatStyle = FlatStyle.Flat;
			radioComment.Location = new System.Drawing.Point(8, 48);
			radioComment.Size = new System.Drawing.Size(120, 24);
			radioComment.Name = "radioComment";
			radioComment.Text = "Comment";
			radioComment.AutoCheck = true;
            radioComment.Tag = "Comment:";
			radioComment.CheckedChanged += new EventHandler(OnCheckedChanged);

			//groupText
			groupText.Controls.Add(comboBox);
			groupText.Location = new System.Drawing.Point(8, 136);
			groupText.Size = new System.Drawing.Size(272, 56);
            groupText.TabStop = false;
			groupText.Name = "groupText";
			groupText.Text = "Element Name:";

			// comboBox
			comboBox.Location = new System.Drawing.Point(8, 24);
			comboBox.Size = new System.Drawing.Size(256, 24);
			comboBox.Name = "comboBox";
			comboBox.Text = "";
			comboBox.Sorted = true;
			// Simple lets the user type any name; OnActionChanged switches this to DropDownList
			// for Delete.
			comboBox.DropDownStyle = ComboBoxStyle.Simple;
			comboBox.TextChanged += new EventHandler(OnTextChanged);

			//ok
			ok.BackColor = System.Drawing.SystemColors.Control;
			ok.DialogResult = DialogResult.OK;
			ok.FlatStyle = FlatStyle.Flat;
			ok.Font = BOLD;
			ok.Location = new System.Drawing.Point(48, 200);
			ok.Size = new System.Drawing.Size(80, 24);
            ok.Name = "ok";
			ok.Text = "OK";
			// Disabled at first because the empty starting text is not a valid name.
			ok.Enabled = false;

			//cancel
			cancel.BackColor = System.Drawing.SystemColors.Control;
			cancel.DialogResult = DialogResult.Cancel;
			cancel.FlatStyle = FlatStyle.Flat;
			cancel.Font = NORMAL;
			cancel.Location = new System.Drawing.Point(160, 200);
			cancel.Size = new System.Drawing.Size(80, 24);
			cancel.Name = "cancel";
			cancel.Text = "cancel";

			//NodeEditorDialog
			this.Controls.Add(panel);
			this.AcceptButton = ok;
			this.CancelButton = cancel;
			this.MinimizeBox = false;
			this.MaximizeBox = false;
			this.ControlBox = false;
			this.ShowInTaskbar = false;
			this.AutoScale = false;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(288, 232);
			this.BackColor = System.Drawing.SystemColors.ControlLight;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Name = "NodeEditorDialog";
			this.Text = nDesc.Element.Name;
			panel.ResumeLayout(false);
			groupText.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		public string ElementName
		{
			// In Delete mode this is the text of the selected item.
			get {return comboBox.Text;}
		}

		public ElementType ElementType
		{
			get
			{
				if (radioAttribute.Checked)
				{
					return ElementType.Attribute;
				}
				else if (radioComment.Checked)
				{
					return ElementType.Comment;
				}
				// Element is the result when neither Attribute nor Comment is checked, including
				// when no kind button is checked at all.
				return ElementType.Element;
			}
		}

		public bool AddElement
		{
			get {return radioAdd.Checked;}
		}

		/// <summary>
		/// Shared by the three kind buttons; the sender's Tag relabels the text box. In Add mode
		/// the current text is checked again for the new kind; in Delete mode the list is refilled
		/// with items of that kind.
		/// </summary>
		private void OnCheckedChanged(object sender, System.EventArgs e)
		{
			RadioButton r = sender as RadioButton;
			groupText.Text = r.Tag as string;
            if (radioAdd.Checked) 
			{
				CheckTextValid();
			}
            else
            {
                InitComboBox();
            }
        }

        private void OnTextChanged(object sender, System.EventArgs e)
        {
			if (radioAdd.Checked)
			{
				CheckTextValid();
			}
        }

        private void OnActionChanged(object sender, System.EventArgs e)
        {
			// Add takes typed text; Delete allows picking only an existing item.
			comboBox.DropDownStyle = radioAdd.Checked ? ComboBoxStyle.Simple : ComboBoxStyle.DropDownList;
			// Runs before the list is refilled, because it may move the check to another kind.
			EnableRadioButtons();
			if (radioAdd.Checked)
			{
				// Clearing the text leaves OK disabled until a valid name is typed, unless Comment
				// is the chosen kind.
				comboBox.Text = "";
				CheckTextValid();
			}
			else
			{
				InitComboBox();
			}
        }

		private void EnableRadioButtons()
		{
			bool add = radioAdd.Checked;
			// In Add mode every kind is enabled; in Delete mode only the kinds the node already
			// has.
			radioElement.Enabled = add || _hasElements;
			radioComment.Enabled = add || _hasComments;
			radioAttribute.Enabled = add || _hasAttributes;
			foreach (RadioButton r in radioButtons)
			{
				// If the checked kind has just been disabled, the check moves to the first enabled
				// button in radioButtons order; if none is enabled, none stays checked.
				if (!r.Enabled && r.Checked)
				{
					r.Checked = false;
					foreach (RadioButton rb in radioButtons)
					{
						if (rb.Enabled)
						{
							rb.Checked = true;
							break;
						}
					}
					break;
				}
			}
		}

		private void CheckTextValid()
		{
			// Comment text is free, so it is not checked against the name pattern.
			if (!groupText.Visible || radioComment.Checked)
			{
				ok.Enabled = true;
				return;
			}

			// Lower-casing makes the "xml" prefix test case-insensitive, so "XmlData" is rejected
			// too; the pattern itself allows both cases.
			string s = comboBox.Text.ToLower();
			if (!s.StartsWith("xml") && XML_NAME.Match(s).Success)
			{
				comboBox.ForeColor = Color.Black;
				ok.Enabled = true;
			}
			else
			{
				comboBox.ForeColor = Color.Red;
				ok.Enabled = false;
			}
		}

		private void InitComboBox()
		{
			comboBox.Items.Clear();

			// Attributes are listed by name, comments by their text and elements by name, matching
			// how NodeEditor finds each of them when deleting.
			if (radioAttribute.Checked)
			{
				foreach (XmlAttribute att in _node.Attributes)
				{
					comboBox.Items.Add(att.Name);
				}
			}
			else if (radioComment.Checked)
			{
				foreach (XmlNode n in _node.ChildNodes)
				{
					if (n is XmlComment)
					{
						comboBox.Items.Add(n.InnerText);
					}
				}
			}
			else if (radioElement.Checked)
			{
				foreach (XmlNode n in _node.ChildNodes)
				{
					// Text nodes are named "#text" and are skipped, leaving child elements and
					// other named nodes.
					if (n is XmlComment || n.Name == "#text")
					{
						continue;
					}
					comboBox.Items.Add(n.Name);
				}
			}
			// With nothing to delete, OK stays disabled, so the dialog can only be cancelled.
			ok.Enabled = comboBox.Items.Count > 0;
			if (ok.Enabled)
			{
				comboBox.ForeColor = Color.Black;
			}

			if (comboBox.Items.Count > 0)
			{
				comboBox.SelectedIndex = 0;
			}
		}
	}
}
