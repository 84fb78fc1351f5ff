/*
 * Drop-down of the ItemOrient enum values that exposes the selection as a typed property.
 */
using System;
using System.Windows.Forms;
using Drareno.Collections;

namespace Drareno.Controls.Design
{
	/// <summary>
	/// Summary description for ItemOrientCombo.
	/// </summary>
	public class ItemOrientCombo : EnumCombo
	{
		#region EnumCombo

		/// <summary>
		/// Tells the EnumCombo base which enum type to list.
		/// </summary>
		protected override Type ContainedType
		{
			get { return typeof(ItemOrient); }
		}

		#endregion

		#region Accessors

		public ItemOrient ItemOrient
		{
			get { return (ItemOrient)SelectedItem; }
			set { SelectedItem = value; }
		}

		#endregion
	}
}
