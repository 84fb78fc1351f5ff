/*
 * Orders string keys such as "curve(12)" first by the text before the opening parenthesis, then by
 * the integer inside the parentheses, and last by plain string comparison, so distinct keys never
 * compare equal.
 */
using System;
using System.Collections;

namespace Drareno.Plotting3D
{
	internal class IndexedComparer : IComparer
	{

		public int Compare(Object x, Object y)
		{
			string kx = x as string;
			string ky = y as string;
			
			if (kx == null || ky == null)
			    throw new ArgumentException("Unable to compare invalid types");
			
			string prefx = GetPrefix(kx);
			int indx = GetIndex(kx);
			string prefy = GetPrefix(ky);
			int indy = GetIndex(ky);
			
			int res = prefx.CompareTo(prefy);
			if (res != 0) return res;
    
			if (indx != indy)
			{
			    if (indx < indy) return -1;
			    return 1;
			}
			return kx.CompareTo(ky);
		}
			
		private string GetPrefix(string name)
		{
			int i = name.IndexOf('(');
			if (i < 0) return name;
			return name.Substring(0, i);
		}
		
		private int GetIndex(string name)
		{
			int indFirst = name.IndexOf('(');
			
			if (indFirst >= 0)
			{
				int indLast = name.IndexOf(')');
				// Parsing is tried only when at least two characters lie between the parentheses.
				// Otherwise, and with no parenthesis or a non-numeric value, the index is 0.
				if (indLast > (indFirst + 2))
				{
					try
					{
						string index = name.Substring(indFirst+1, indLast-indFirst-1);
						return Int32.Parse(index,
								System.Globalization.NumberStyles.Integer);
					}
					catch (FormatException)
					{
						// Ignore this exception
					}
				}
			}
			return 0;
		}
	}
}
