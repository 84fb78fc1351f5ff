namespace RalraNor.Gear.SpiralBevelGear.Lib
{
	using System;
	using System.Collections;
	using System.Globalization;
	using System.IO;

	/// <summary>
	/// Master flank of the gear: the grid settings it shares with Topograph, the nominal grid
	/// read from a master flank (Gleason) file and the measured master teeth.
	/// </summary>
	/// <remarks>
	/// The file is plain text, one record a line, numbers in invariant culture:
	/// <code>
	/// MASTERFLANK
	/// TOOTHNUM 41          (gear data, written for reference; not read back)
	/// ...
	/// CONVEX rows columns
	/// row column X Y Z I J K     (rows*columns lines, row and column 1-based)
	/// CONCAVE rows columns
	/// row column X Y Z I J K
	/// END
	/// </code>
	/// </remarks>
	[Serializable]
	public class MasterFlank : Topograph
	{
		public FlankMode Flanks
		{
			get { return Flank; }
			set { Flank = value; }
		}

		/// <summary>
		/// Null until a master flank file has been imported.
		/// </summary>
		private PointsMatrix nominalPointsMatrix;
		public PointsMatrix NominalPointsMatrix
		{
			get { return nominalPointsMatrix; }
			set { nominalPointsMatrix = value; }
		}

		private string gleasonFile = "";
		public string GleasonFile
		{
			get { return gleasonFile; }
			set { gleasonFile = value; }
		}

		/// <summary>
		/// Reads the nominal master grid from the file and sets the grid sizes from it. Throws on a
		/// file it cannot read; the previous grid is then kept.
		/// </summary>
		public void ImportGleasonData(string fileName)
		{
			PointsMatrix matrix = null;
			int cvRows = 0, cvCols = 0;
			ArrayList convex = null, concave = null;
			ArrayList current = null;
			int expected = 0;
			int lineNo = 0;
			using (StreamReader reader = new StreamReader(fileName))
			{
				string line;
				while ((line = reader.ReadLine()) != null)
				{
					lineNo++;
					string[] items = line.Split(new char[] {' ', '\t'}, StringSplitOptions.RemoveEmptyEntries);
					if (items.Length == 0)
						continue;
					string key = items[0].ToUpper();
					if (current != null && expected > 0)
					{
						if (items.Length < 8)
							throw new FormatException(string.Format("{0}({1}): point expected.", fileName, lineNo));
						double[] v = new double[8];
						for (int i = 0; i < 8; i++)
							v[i] = double.Parse(items[i], CultureInfo.InvariantCulture);
						current.Add(v);
						expected--;
						continue;
					}
					if (key == "CONVEX" || key == "CONCAVE")
					{
						if (items.Length < 3)
							throw new FormatException(string.Format("{0}({1}): grid size expected.", fileName, lineNo));
						int rows = int.Parse(items[1], CultureInfo.InvariantCulture);
						int cols = int.Parse(items[2], CultureInfo.InvariantCulture);
						current = new ArrayList();
						current.Add(new int[] {rows, cols});
						expected = rows*cols;
						if (key == "CONVEX")
							convex = current;
						else
							concave = current;
					}
					else if (key == "END")
						break;
				}
			}
			if (convex == null || concave == null || expected > 0)
				throw new FormatException(fileName + ": convex and concave grids expected.");

			int[] cvSize = (int[])convex[0];
			int[] ccSize = (int[])concave[0];
			cvRows = cvSize[0];
			cvCols = cvSize[1];
			matrix = new PointsMatrix(0, cvRows, cvCols, ccSize[0], ccSize[1]);
			FillGrid(matrix.ConvexPoints, convex, FlankMode.Convex, fileName);
			FillGrid(matrix.ConcavePoints, concave, FlankMode.Concave, fileName);

			nominalPointsMatrix = matrix;
			ConvexLinesNum = cvRows;
			ConvexColumnsNum = cvCols;
			ConcaveLinesNum = ccSize[0];
			ConcaveColumnsNum = ccSize[1];
		}

		private static void FillGrid(DrarenoBevelPoint[,] grid, ArrayList records, FlankMode flank, string fileName)
		{
			int rows = grid.GetLength(0);
			int cols = grid.GetLength(1);
			for (int n = 1; n < records.Count; n++)
			{
				double[] v = (double[])records[n];
				int r = (int)v[0] - 1;
				int c = (int)v[1] - 1;
				if (r < 0 || r >= rows || c < 0 || c >= cols)
					throw new FormatException(string.Format("{0}: point {1} {2} outside the grid.", fileName, v[0], v[1]));
				grid[r, c] = new DrarenoBevelPoint(v[2], v[3], v[4], v[5], v[6], v[7], r, c, PointType.Topography, flank, 0);
			}
			for (int r = 0; r < rows; r++)
				for (int c = 0; c < cols; c++)
					if (grid[r, c] == null)
						throw new FormatException(string.Format("{0}: point {1} {2} missing.", fileName, r + 1, c + 1));
		}

		/// <summary>
		/// Writes the nominal master grid, headed by the gear data, in the format ImportGleasonData
		/// reads. Nothing is written when there is no nominal grid.
		/// </summary>
		public void ExportGleasonData(string fileName, BasicParam basicParams)
		{
			if (nominalPointsMatrix == null)
				return;
			CultureInfo ci = CultureInfo.InvariantCulture;
			using (StreamWriter writer = new StreamWriter(fileName, false))
			{
				writer.WriteLine("MASTERFLANK");
				if (basicParams != null)
				{
					writer.WriteLine("TOOTHNUM " + basicParams.ToothNum.ToString(ci));
					writer.WriteLine("UNIT " + (basicParams.Unit == BevelUnit.inch ? "inch" : "mm"));
					writer.WriteLine("NORMMODULE " + basicParams.NormModule.ToString("R", ci));
					writer.WriteLine("MEANSPIRALANGLE " + basicParams.MeanSpiralAngle.ToString("R", ci));
					writer.WriteLine("TOOTHWIDTH " + basicParams.ToothWidth.ToString("R", ci));
					writer.WriteLine("OUTERPITCHCONEDIST " + basicParams.OuterPitchConeDist.ToString("R", ci));
					writer.WriteLine("PITCHCONE " + basicParams.ConePitch.halfAngle.ToString("R", ci) + " " + basicParams.ConePitch.zCoordOfApex.ToString("R", ci));
					writer.WriteLine("CONVEXONRIGHTSIDE " + basicParams.IsConvexOnRightSide.ToString());
				}
				WriteGrid(writer, "CONVEX", nominalPointsMatrix.ConvexPoints, ci);
				WriteGrid(writer, "CONCAVE", nominalPointsMatrix.ConcavePoints, ci);
				writer.WriteLine("END");
			}
		}

		private static void WriteGrid(StreamWriter writer, string name, DrarenoBevelPoint[,] grid, CultureInfo ci)
		{
			int rows = grid.GetLength(0);
			int cols = grid.GetLength(1);
			writer.WriteLine(name + " " + rows.ToString(ci) + " " + cols.ToString(ci));
			for (int r = 0; r < rows; r++)
			{
				for (int c = 0; c < cols; c++)
				{
					DrarenoBevelPoint p = grid[r, c];
					writer.WriteLine(string.Format(ci, "{0} {1} {2:R} {3:R} {4:R} {5:R} {6:R} {7:R}",
						r + 1, c + 1, p.X, p.Y, p.Z, p.I, p.J, p.K));
				}
			}
		}
	}
}
