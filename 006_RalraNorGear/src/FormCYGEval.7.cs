using System;
using System.Windows.Forms;
using System.Resources;
using MagicLibrary;
using RalraNor.Gear;

namespace RalraNor.Gear
{
	public partial class FormCYGEval : System.Windows.Forms.Form
	{
		/// <summary>
		/// Result goes to outval only; inval is left unchanged. A typ/Unit pair matching no branch
		/// passes inval through unrounded.
		/// </summary>
		public void GearRound(ref double outval, double inval,string typ, string Unit)
		{
			double tmp = inval;
			if (typ == "AGMA" && Unit == "MM")
			{
				if (tmp <= 1.0)
				{
					// Rounds up to the next 0.1 unless within 0.000001 above a tenth, e.g. 0.31 ->
					// 0.4.
					tmp = (int)((tmp + .099999) * 10)/10.0;
				}
				else if (tmp <= 10.0)
				{
					tmp = (int)((tmp + .07) * 10)/10.0;
				}
				else if (tmp <= 100.0)
				{
					tmp = (int)(tmp + .7);
				}
				else
				{
					// Nearest multiple of 10, rounding up from 3 over, e.g. 123 -> 130.
					tmp = (int)((tmp + 7)/10)*10;
				}
			}
			else if (typ == "AGMA" && Unit == "IN")
			{
				if (tmp <= .4)
				{
					tmp = .4;
				}
				else if (tmp <= 10)
				{
					tmp = (int)((tmp + .07) * 10)/10.0;
				}
				else if (tmp <= 100)
				{
					tmp = (int)(tmp + .7);
				}
				else
				{
					tmp = (int)((tmp+7)/10)*10;
				}
			}
			else if (typ == "ISO" && Unit == "FR")
			{
				if (tmp > 10)
				{
					tmp = (int)(tmp+.5);
				}
				else
				{
					// Truncates down to a multiple of 0.5, e.g. 7.9 -> 7.5.
					tmp = .5*(int)(2*tmp);
				}
			}
			else if (typ == "ISO")
			{
				if (tmp > 10)
				{
					tmp = (int)(tmp + .5);
				}
				else if (tmp > 5)
				{
					tmp = (.5*(int)(2*tmp));
				}
				else
				{
					tmp = .1*(int)(10*tmp);
				}
			}
			outval = tmp;
		}
		
		public static double DEG2RAD = Math.PI/180;
		public static double RAD2DEG = 180/Math.PI;

		private void FormCYGEval_Load(object sender, System.EventArgs e)
		{
			// Index 0 needs a non-empty list at load.
			cboOutputTo.SelectedIndex = 0;
		}
	}
}
