/*
 * Collects the settings and results of a bevel gear flank topography measurement. These cover the
 * flank and teeth to measure, and the point grid sizes and reference points for the convex and
 * concave flanks. They also cover line and column deletion counts for the face, root, toe and heel
 * sides, the safe move points, and the measured, nominal and deviation data. The class holds no
 * logic and keeps no two members in step, so NumOfTeeth is not tied to the length of TeethNumbers.
 */
namespace RalraNor.Gear.SpiralBevelGear.Lib
{
	using System;
	using System.Collections;
	
	//Á÷³Ì²ÎÊý
	[Serializable]
	public class Topograph
	{
		private FlankMode modeMeasFlank = FlankMode.BothFlanks;
		public FlankMode Flank
		{
			get { return modeMeasFlank; }
			set { modeMeasFlank = value; }
		}

		/// <summary>
		/// The default is a one-element array holding 0.
		/// </summary>
		private int[] teethNumbers = new int[1];
		public int[] TeethNumbers
		{
			get { return teethNumbers; }
			set { teethNumbers = value; }
		}

		private int numTeeth=0;
		public int NumOfTeeth
		{
			get { return numTeeth; }
			set { numTeeth = value; }
		}

		//²âÁ¿Ä£Ê½ÉèÖÃ
		public TopographEvalParams EvalParams = new TopographEvalParams();

		private bool measureNow=true;
		public bool MeasureNow//ÊÇ·ñÏÖÔÚ²âÁ¿
		{
			get { return measureNow; }
			set { measureNow = value; }
		}

		//¿Õ¼äÕëÄ£Ê½ÉèÖÃ
		private int numLinesConvex = 9;
		public int ConvexLinesNum//Íâ²à²âµã×ÜÐÐÊý
		{
			get { return numLinesConvex; }
			set { numLinesConvex = value; }
		}

		private int numColumnsConvex = 5;
		public int ConvexColumnsNum//Íâ²à²âµãÁÐÊý
		{
			get { return numColumnsConvex; }
			set { numColumnsConvex = value; }
		}

		/// <summary>
		/// Counted from 1, row 5 and column 3 are the centre of the default 9 by 5 grid. Changing
		/// the grid size does not move these reference values.
		/// </summary>
		private int refPointRowConvex = 5;
		public int ConvexRefPointLine//Íâ²à²âÁ¿µãIJο¼µãÐÐºÅ
		{
			get { return refPointRowConvex; }
			set { refPointRowConvex = value; }
		}

		private int refPointColConvex = 3;
		public int ConvexRefPointColumn//Íâ²à²âÁ¿µãIJο¼µãÁкÅ
		{
			get { return refPointColConvex; }
			set { refPointColConvex = value; }
		}

		private int numLinesConcave = 9;
		public int ConcaveLinesNum//ÄÚ²à²âµã×ÜÐÐÊý
		{
			get { return numLinesConcave; }
			set { numLinesConcave = value; }
		}

		private int numColumnsConcave = 5;
		public int ConcaveColumnsNum//ÄÚ²à²âµãÁÐÊý
		{
			get { return numColumnsConcave; }
			set { numColumnsConcave = value; }
		}

		private int refPointRowConcave = 5;
		public int ConcaveRefPointLine//ÄÚ²à²âµãIJο¼µãÐкÅ
		{
			get { return refPointRowConcave; }
			set { refPointRowConcave = value; }
		}

		private int refPointColConcave = 3;
		public int ConcaveRefPointColumn//ÄÚ²à²âµãIJο¼µãÁкÅ
		{
			get { return refPointColConcave; }
			set { refPointColConcave = value; }
		}

		private bool isMeasured = false;
		public bool IsMeasured//ÊÇ·ñÒѲâÁ¿
		{
			get { return isMeasured; }
			set { isMeasured = value; }
		}

		private ArrayList safeMovePoints = new ArrayList();
		public ArrayList SafeMovePoints//ÀëÍâ²àÕë×îÔ¶µÄ°²È«²âÁ¿µã×ø±ê(ToothIndex°å)
		{
			get { return safeMovePoints; }
			set { safeMovePoints = value; }
		}

		private int teethNum=1;

		//½»»¥²âÁ¿Ðвâ×öÆ×µÄ²ÎÊý
		private bool deleteLinesInMasterFlank = false;
		public bool DeleteLines//ÊÇ·ñHFCNѾɾ³ýÒ»²¿·ÖÐÐ
		{
			get { return deleteLinesInMasterFlank; }
			set { deleteLinesInMasterFlank = value; }
		}

		/// <summary>
		/// By default one line is removed on the face side and none on the root, toe or heel sides.
		/// </summary>
		private int delOnFace = 1;
		public int DeleteOnFace//Ä¥¹â´øÉϲà--IJ¿·ÖÐиöÊý
		{
			get { return delOnFace; }
			set { delOnFace = value; }
		}

		private int delOnRoot = 0;
		public int DeleteOnRoot//Ä¥¹â´øÏ²à--IJ¿·ÖÐиöÊý
		{
			get { return delOnRoot; }
			set { delOnRoot = value; }
		}

		private int delOnToe = 0;
		public int DeleteOnToe//Ä¥¹â´øToe²à--IJ¿·ÖÁиöÊý
		{
			get { return delOnToe; }
			set { delOnToe = value; }
		}

		private int delOnHeel = 0;
		public int DeleteOnHeel//Ä¥¹â´øHeel²à--IJ¿·ÖÁиöÊý
		{
			get { return delOnHeel; }
			set { delOnHeel = value; }
		}
		
		private ArrayList measuredData = new ArrayList();
		public ArrayList MeasuredData
		{
			get { return measuredData; }
			set { measuredData = value; }
		}

		private ArrayList nominalData = new ArrayList();
		public ArrayList NominalData
		{
			get { return nominalData; }
			set { nominalData = value; }
		}

		/// <summary>
		/// Starts as an empty instance, so readers get an object rather than null until something
		/// replaces it.
		/// </summary>
		private TopographyDevInfo deviationData = new TopographyDevInfo();
		public TopographyDevInfo DeviationData
		{
			get { return deviationData; }
			set { deviationData = value; }
		}

		private bool isEvalParamsInited = false;
		public bool IsEvalParamsInited
		{
			get
			{
				return isEvalParamsInited;
			}
			set
			{
				isEvalParamsInited = value;
			}
		}

		public Topograph()
		{
		}
		
		/// <summary>
		/// Keeps the caller's list itself rather than a copy, so later changes the caller makes to
		/// it show in MeasuredData. All other members keep their defaults.
		/// </summary>
		public Topograph(ArrayList measuredData)
		{
			this.measuredData = measuredData;
		}
	}
}
