/*
 * Supplies degree/radian conversion factors and selects the first output choice when the form
 * loads.
 */
using System;
using System.Windows.Forms;
using System.Resources;
using RalraNor.Gear;

namespace RalraNor.Gear
{
	public partial class FormCYGEval : System.Windows.Forms.Form
	{
		
		/// <summary>
		/// Multiply degrees by this to get radians, so 90 * DEG2RAD gives pi/2.
		/// </summary>
		public static double DEG2RAD = Math.PI/180;
		public static double RAD2DEG = 180/Math.PI;

		private void FormCYGEval_Load(object sender, System.EventArgs e)
		{
			cboOutputTo.SelectedIndex = 0;
		}
	}
}
