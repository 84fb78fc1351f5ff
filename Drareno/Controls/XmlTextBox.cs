/*
 * Read-only rich text box that shows an object as XML text, optionally styled by a
 * SourceLayoutProperties model. Setting LayoutObject or FormatOptions, or a layout-affecting
 * change in the model, re-runs UpdateLayout. That method serializes the object with version and
 * options attributes and renders it as RTF or as plain text. Font and color changes are applied
 * straight to the control. The box subscribes to the model's Changed event and detaches when the
 * model is replaced or the box is disposed.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using Drareno.Xml;

namespace Drareno.Controls
{

	/// <summary>Represents a simple text box. A mono-spaced (fixed width) font
	/// strongly recommended!</summary>
	public class XmlTextBox : RichTextBox
	{
		object			_object;
		object			_options;
		/// <summary>
		/// Attribute set that is rebuilt on every UpdateLayout and passed to XmlFacade.Format.
		/// </summary>
		IDictionary		_attribs;
		SourceLayoutProperties	_props;


		public XmlTextBox ()
		{
			_object = null;
			_options = null;
			_attribs = new SortedList ();
			Dock = DockStyle.Fill;
			ReadOnly = true;
			WordWrap = false;
		}


		/// <summary>Get/Set the properties of this text box.</summary>
		public SourceLayoutProperties Properties
		{
			get { return _props; }
			set
			{
				// With no previous model the layout always counts as changed; EqualsLayout(null)
				// is false, so assigning null also redraws.
				bool	isLayoutChanged = true;
				if (_props != null)
				{
					_props.Changed -= new SourceLayoutPropertiesChanged (OnPropertiesChanged);
					isLayoutChanged = !_props.EqualsLayout (value);
				}
				_props = value;
				OnPropertiesChanged (_props, isLayoutChanged);
				if (_props != null)
				{
					_props.Changed += new SourceLayoutPropertiesChanged (OnPropertiesChanged);
				}
			}
		}

		/// <summary>Get/Set the object to be displayed using the XmlFormatter.</summary>
		public object LayoutObject
		{
			get { return _object; }
			set
			{
				_object = value;
				UpdateLayout ();
			}
		}

		/// <summary>Get/Set Options to be stored as attribute in the
		/// Xml representation.</summary>
		public object FormatOptions
		{
			get { return _options; }
			set
			{
				// Null and the same reference are ignored, so options that were set once stay in
				// place.
				if (_options != value && value != null)
				{
					_options = value;
					UpdateLayout ();
				}
			}
		}


		private void OnPropertiesChanged (SourceLayoutProperties props, bool layoutChanged)
		{
			if (props != null)
			{
				Font = props.Font;
				ForeColor = props.ForeColor;
				BackColor = props.BackColor;
				WordWrap = props.WordWrap;
			}
			if (layoutChanged)
			{
				UpdateLayout ();
			}
		}

		private void UpdateLayout()
		{
			if (Visible && _object != null)
			{
				SuspendLayout ();
				_attribs.Clear ();
				// Version of the assembly that defines the displayed object's type.
				Version		vers = _object.GetType().Assembly.GetName().Version;
				_attribs.Add ("Version", vers);
				if (_options != null)
				{
					_attribs.Add ("Options", _options);
				}
				// Strings are displayed as given, without serialization.
				string		source = _object as string;
				if (source == null)
				{
					XmlFacade.Format (_object, _attribs, out source);
				}
				// IsDefault checks only the layout flags and tab size, so a model with just a
				// custom font or colors still takes the plain-text path; those are applied by
				// OnPropertiesChanged.
				if (_props != null && !_props.IsDefault)
				{
					Rtf = _props.Format (source);
				}
				else
				{
					Rtf = "";
					Text = source;
				}
				ResumeLayout ();
			}
			else
			{
				Text = "";
			}
		}


		/// <summary>IDisposable interface</summary>
		protected override void Dispose (bool disposing)
		{
			_object = null;
			if (_attribs != null)
			{
				_attribs.Clear ();
				_attribs = null;
			}
			if (_props != null)
			{
				// Detaching keeps the shared model from calling into a disposed box.
				_props.Changed -= new SourceLayoutPropertiesChanged (OnPropertiesChanged);
				_props = null;
			}
			base.Dispose (disposing);
		}
	}
}
