namespace RalraNor.Gear.SpiralBevelGear.Lib
{
	using System;
	using System.Collections;

	/// <summary>
	/// Evaluation of a bevel gear measurement: CalcDev turns the measured and nominal points into
	/// the topography and pitch deviations the reports show.
	/// </summary>
	[Serializable]
	public class Analysis
	{
		public Measure bvMeasure;
		public PlotInformation plotInfo = new PlotInformation();

		private bool isTopographyNeeded = false;
		public bool IsTopographyNeeded
		{
			get { return isTopographyNeeded; }
			set { isTopographyNeeded = value; }
		}

		private bool isPitchNeeded = false;
		public bool IsPitchNeeded
		{
			get { return isPitchNeeded; }
			set { isPitchNeeded = value; }
		}

		public Analysis(Measure measure)
		{
			bvMeasure = measure;
		}

		/// <summary>
		/// Computes the deviations of the items that are needed: topography into
		/// featTopograph.DeviationData, pitch and runout into featPitch.DeviationData.
		/// </summary>
		public void CalcDev()
		{
			if (bvMeasure == null || bvMeasure.bvGear == null)
				return;
			if (isTopographyNeeded)
				CalcTopographyDev();
			if (isPitchNeeded)
				CalcPitchDev();
		}

		#region Common helpers

		/// <summary>
		/// Deviation of a measured point from its nominal point along the nominal direction.
		/// </summary>
		private static double NormalDeviation(DrarenoBevelPoint meas, DrarenoBevelPoint nom)
		{
			double len = Math.Sqrt(nom.I*nom.I + nom.J*nom.J + nom.K*nom.K);
			if (len == 0.0)
				return 0.0;
			return ((meas.X - nom.X)*nom.I + (meas.Y - nom.Y)*nom.J + (meas.Z - nom.Z)*nom.K)/len;
		}

		/// <summary>
		/// Angle in degrees, a whole number of tooth pitches, that turns the nominal point nearest
		/// to the measured one.
		/// </summary>
		private double ToothTurn(DrarenoBevelPoint meas, DrarenoBevelPoint nom)
		{
			int teeth = bvMeasure.bvGear.BasicParams.ToothNum;
			if (teeth <= 0)
				return 0.0;
			double pitchAngle = 360.0/teeth;
			double diff = (Math.Atan2(meas.Y, meas.X) - Math.Atan2(nom.Y, nom.X))*GearMath.RAD2DEG;
			return Math.Round(diff/pitchAngle)*pitchAngle;
		}

		private static PointsMatrix FindTooth(ArrayList data, int tooth)
		{
			if (data == null)
				return null;
			foreach (object item in data)
			{
				PointsMatrix matrix = item as PointsMatrix;
				if (matrix != null && matrix.Tooth == tooth)
					return matrix;
			}
			return null;
		}

		private static double Range(double[] values)
		{
			if (values.Length == 0)
				return 0.0;
			double min = values[0], max = values[0];
			foreach (double v in values)
			{
				if (v < min) min = v;
				if (v > max) max = v;
			}
			return max - min;
		}

		private bool IsInch
		{
			get { return bvMeasure.bvGear.BasicParams.Unit == BevelUnit.inch; }
		}

		#endregion

		#region Topography

		// Report layout of the two sheared grids: columns run 60 wide and 35 up, lines 140 down.
		private const double GridLeftX = 20.0;
		private const double GridRightX = 160.0;
		private const double GridTopY = 150.0;
		private const double GridWidth = 60.0;
		private const double GridRise = 35.0;
		private const double GridHeight = 140.0;

		private static double GridX(bool right, int col, int cols)
		{
			double step = cols > 1 ? GridWidth/(cols - 1) : 0.0;
			return right ? GridRightX - col*step : GridLeftX + col*step;
		}

		private static double GridY(int line, int lines, int col, int cols)
		{
			double lineStep = lines > 1 ? GridHeight/(lines - 1) : 0.0;
			double colStep = cols > 1 ? GridRise/(cols - 1) : 0.0;
			return GridTopY - line*lineStep + col*colStep;
		}

		/// <summary>
		/// Deviations of one flank grid relative to its reference point, or null when the tooth
		/// has no complete data on that flank.
		/// </summary>
		private double[,] FlankDeviations(DrarenoBevelPoint[,] meas, DrarenoBevelPoint[,] nom, int nomRowOffset, int nomColOffset,
			bool turnToTooth, int refLine, int refCol)
		{
			if (meas == null || nom == null)
				return null;
			int rows = meas.GetLength(0);
			int cols = meas.GetLength(1);
			if (rows == 0 || cols == 0)
				return null;
			if (rows + nomRowOffset > nom.GetLength(0) || cols + nomColOffset > nom.GetLength(1))
				return null;
			for (int r = 0; r < rows; r++)
				for (int c = 0; c < cols; c++)
					if (meas[r, c] == null || nom[r + nomRowOffset, c + nomColOffset] == null)
						return null;

			int rr = Math.Min(Math.Max(refLine - 1, 0), rows - 1);
			int rc = Math.Min(Math.Max(refCol - 1, 0), cols - 1);
			double turn = turnToTooth ? ToothTurn(meas[rr, rc], nom[rr + nomRowOffset, rc + nomColOffset]) : 0.0;

			double[,] dev = new double[rows, cols];
			for (int r = 0; r < rows; r++)
			{
				for (int c = 0; c < cols; c++)
				{
					DrarenoBevelPoint n = nom[r + nomRowOffset, c + nomColOffset];
					if (turn != 0.0)
						n = GearMath.RotatePoint(n, turn);
					dev[r, c] = NormalDeviation(meas[r, c], n);
				}
			}
			double refDev = dev[rr, rc];
			for (int r = 0; r < rows; r++)
				for (int c = 0; c < cols; c++)
					dev[r, c] -= refDev;
			return dev;
		}

		/// <summary>
		/// Fills the spikes and the nine DevTol items of one flank for one tooth slot. A flank
		/// without data keeps zero spikes and values; its tolerances are still filled.
		/// </summary>
		private void FillFlank(TopographyDevInfo info, int slot, bool right, double[,] dev, bool convex, double scale)
		{
			double[,,,] spikes = right ? info.Spikes_R : info.Spikes_L;
			int lines = spikes.GetLength(1);
			int cols = spikes.GetLength(2);
			// Spikes point up-left on the left grid and up-right on the right grid.
			double dx = (right ? 1.0 : -1.0)*Math.Cos(Math.PI/6.0);
			double dy = Math.Sin(Math.PI/6.0);
			for (int i = 0; i < lines; i++)
			{
				for (int j = 0; j < cols; j++)
				{
					double x = GridX(right, j, cols);
					double y = GridY(i, lines, j, cols);
					double d = 0.0;
					if (dev != null && i < dev.GetLength(0) && j < dev.GetLength(1))
						d = dev[i, j]*scale;
					spikes[slot, i, j, 0] = x;
					spikes[slot, i, j, 1] = y;
					spikes[slot, i, j, 2] = x + d*dx;
					spikes[slot, i, j, 3] = y + d*dy;
				}
			}

			int b = right ? 9 : 0;
			TopographTolerance tol = bvMeasure.measFeatures.featTopograph.EvalParams.Tolerance;
			info.DevTol[slot, b + 4, 1] = convex ? tol.totalDeviationCV : tol.totalDeviationCC;
			info.DevTol[slot, b + 5, 1] = convex ? tol.lineAtFaceCV : tol.lineAtFaceCC;
			info.DevTol[slot, b + 6, 1] = convex ? tol.lineAtRootCV : tol.lineAtRootCC;
			info.DevTol[slot, b + 7, 1] = convex ? tol.profileAtToeCV : tol.profileAtToeCC;
			info.DevTol[slot, b + 8, 1] = convex ? tol.profileAtHeelCV : tol.profileAtHeelCC;
			if (dev == null)
				return;

			int rows = dev.GetLength(0);
			int columns = dev.GetLength(1);
			// Corners: face-toe, face-heel, root-toe, root-heel.
			info.DevTol[slot, b + 0, 0] = dev[0, 0];
			info.DevTol[slot, b + 1, 0] = dev[0, columns - 1];
			info.DevTol[slot, b + 2, 0] = dev[rows - 1, 0];
			info.DevTol[slot, b + 3, 0] = dev[rows - 1, columns - 1];

			double[] all = new double[rows*columns];
			double[] face = new double[columns];
			double[] root = new double[columns];
			double[] toe = new double[rows];
			double[] heel = new double[rows];
			for (int r = 0; r < rows; r++)
			{
				for (int c = 0; c < columns; c++)
					all[r*columns + c] = dev[r, c];
				toe[r] = dev[r, 0];
				heel[r] = dev[r, columns - 1];
			}
			for (int c = 0; c < columns; c++)
			{
				face[c] = dev[0, c];
				root[c] = dev[rows - 1, c];
			}
			info.DevTol[slot, b + 4, 0] = Range(all);
			info.DevTol[slot, b + 5, 0] = Range(face);
			info.DevTol[slot, b + 6, 0] = Range(root);
			info.DevTol[slot, b + 7, 0] = Range(toe);
			info.DevTol[slot, b + 8, 0] = Range(heel);
		}

		/// <summary>
		/// Mean of the flank grids that have data, or null when none has.
		/// </summary>
		private static double[,] Average(ArrayList devs)
		{
			double[,] sum = null;
			int count = 0;
			foreach (double[,] dev in devs)
			{
				if (dev == null)
					continue;
				if (sum == null)
					sum = new double[dev.GetLength(0), dev.GetLength(1)];
				else if (sum.GetLength(0) != dev.GetLength(0) || sum.GetLength(1) != dev.GetLength(1))
					continue;
				for (int r = 0; r < dev.GetLength(0); r++)
					for (int c = 0; c < dev.GetLength(1); c++)
						sum[r, c] += dev[r, c];
				count++;
			}
			if (sum == null)
				return null;
			for (int r = 0; r < sum.GetLength(0); r++)
				for (int c = 0; c < sum.GetLength(1); c++)
					sum[r, c] /= count;
			return sum;
		}

		private void CalcTopographyDev()
		{
			BevelGear gear = bvMeasure.bvGear;
			Topograph topo = bvMeasure.measFeatures.featTopograph;
			MasterFlank master = gear.MasterFlk;
			PointsMatrix masterNominal = master != null ? master.NominalPointsMatrix : null;

			int[] teeth = topo.TeethNumbers != null ? topo.TeethNumbers : new int[0];
			int n = teeth.Length;
			int lines = Math.Max(topo.ConvexLinesNum, topo.ConcaveLinesNum);
			int cols = Math.Max(topo.ConvexColumnsNum, topo.ConcaveColumnsNum);

			TopographyDevInfo info = new TopographyDevInfo();
			info.Spikes_R = new double[n + 1, lines, cols, 4];
			info.Spikes_L = new double[n + 1, lines, cols, 4];
			info.DevTol = new double[n + 1, 18, 2];
			info.NomPointCV = new double[6];

			// Inner lines and columns of both grids; the outline belongs to the report layout.
			int segments = Math.Max(2*(lines - 2 + (cols - 2)), 0);
			info.NomGrid = new double[segments, 4];
			int s = 0;
			for (int side = 0; side < 2 && s < segments; side++)
			{
				bool right = side == 1;
				for (int i = 1; i < lines - 1; i++, s++)
				{
					info.NomGrid[s, 0] = GridX(right, 0, cols);
					info.NomGrid[s, 1] = GridY(i, lines, 0, cols);
					info.NomGrid[s, 2] = GridX(right, cols - 1, cols);
					info.NomGrid[s, 3] = GridY(i, lines, cols - 1, cols);
				}
				for (int j = 1; j < cols - 1; j++, s++)
				{
					info.NomGrid[s, 0] = GridX(right, j, cols);
					info.NomGrid[s, 1] = GridY(0, lines, j, cols);
					info.NomGrid[s, 2] = GridX(right, j, cols);
					info.NomGrid[s, 3] = GridY(lines - 1, lines, j, cols);
				}
			}

			// With the convex flank on the right side, the right-hand report grid shows the concave
			// flank.
			bool convexOnRight = gear.BasicParams.IsConvexOnRightSide;
			bool rightIsConvex = !convexOnRight;
			bool cvMeasured = topo.Flank == FlankMode.ConvexFlank || topo.Flank == FlankMode.BothFlanks;
			bool ccMeasured = topo.Flank == FlankMode.ConcaveFlank || topo.Flank == FlankMode.BothFlanks;
			// Rows and columns dropped from the master grid on the face and toe sides.
			int rowOffset = topo.DeleteLines ? topo.DeleteOnFace : 0;
			int colOffset = topo.DeleteLines ? topo.DeleteOnToe : 0;
			// Unit scale: deviations are drawn in mm times the plot magnification.
			double scale = topo.EvalParams.PlotMagnication*(IsInch ? 25.4 : 1.0);

			ArrayList cvDevs = new ArrayList();
			ArrayList ccDevs = new ArrayList();
			for (int t = 0; t < n; t++)
			{
				PointsMatrix meas = FindTooth(topo.MeasuredData, teeth[t]);
				PointsMatrix nom = FindTooth(topo.NominalData, teeth[t]);
				bool turn = false;
				int ro = 0, co = 0;
				if (nom == null)
				{
					// No nominal points of this tooth: the master grid is turned onto it.
					nom = masterNominal;
					turn = true;
					ro = rowOffset;
					co = colOffset;
				}
				double[,] cvDev = null, ccDev = null;
				if (meas != null && nom != null)
				{
					if (cvMeasured)
						cvDev = FlankDeviations(meas.ConvexPoints, nom.ConvexPoints, ro, co, turn, topo.ConvexRefPointLine, topo.ConvexRefPointColumn);
					if (ccMeasured)
						ccDev = FlankDeviations(meas.ConcavePoints, nom.ConcavePoints, ro, co, turn, topo.ConcaveRefPointLine, topo.ConcaveRefPointColumn);
				}
				cvDevs.Add(cvDev);
				ccDevs.Add(ccDev);
				FillFlank(info, t, rightIsConvex, cvDev, true, scale);
				FillFlank(info, t, !rightIsConvex, ccDev, false, scale);
			}
			// The average tooth goes into the last slot.
			FillFlank(info, n, rightIsConvex, Average(cvDevs), true, scale);
			FillFlank(info, n, !rightIsConvex, Average(ccDevs), false, scale);

			DrarenoBevelPoint refPoint = null;
			PointsMatrix refMatrix = masterNominal;
			if (refMatrix == null && topo.NominalData != null && topo.NominalData.Count > 0)
				refMatrix = topo.NominalData[0] as PointsMatrix;
			if (refMatrix != null && refMatrix.CV_Rows > 0 && refMatrix.CV_Columns > 0)
			{
				int r = Math.Min(Math.Max(topo.ConvexRefPointLine - 1, 0), refMatrix.CV_Rows - 1);
				int c = Math.Min(Math.Max(topo.ConvexRefPointColumn - 1, 0), refMatrix.CV_Columns - 1);
				refPoint = refMatrix.ConvexPoints[r, c];
			}
			if (refPoint != null)
			{
				info.NomPointCV[0] = refPoint.X;
				info.NomPointCV[1] = refPoint.Y;
				info.NomPointCV[2] = refPoint.Z;
				info.NomPointCV[3] = refPoint.I;
				info.NomPointCV[4] = refPoint.J;
				info.NomPointCV[5] = refPoint.K;
			}

			topo.DeviationData = info;
		}

		#endregion

		#region Pitch

		/// <summary>
		/// Nominal pitch point of one flank of a tooth: from the pitch nominal data when it holds
		/// the tooth, otherwise the master grid point turned onto the measured tooth.
		/// </summary>
		private DrarenoBevelPoint PitchNominal(DrarenoBevelPoint meas, int tooth, bool convex)
		{
			Pitch pitch = bvMeasure.measFeatures.featPitch;
			PointsMatrix nom = FindTooth(pitch.NominalData, tooth);
			if (nom != null)
			{
				DrarenoBevelPoint[,] grid = convex ? nom.ConvexPoints : nom.ConcavePoints;
				if (grid != null && grid.Length > 0)
					return grid[0, 0];
			}
			MasterFlank master = bvMeasure.bvGear.MasterFlk;
			if (master == null || master.NominalPointsMatrix == null)
				return null;
			DrarenoBevelPoint[,] points = convex ? master.NominalPointsMatrix.ConvexPoints : master.NominalPointsMatrix.ConcavePoints;
			int r = (convex ? pitch.RowInMasterGridConvex : pitch.RowInMasterGridConcave) - 1;
			int c = (convex ? pitch.ColInMasterGridConvex : pitch.ColInMasterGridConcave) - 1;
			if (r < 0 || c < 0 || r >= points.GetLength(0) || c >= points.GetLength(1) || points[r, c] == null)
				return null;
			return GearMath.RotatePoint(points[r, c], ToothTurn(meas, points[r, c]));
		}

		/// <summary>
		/// Tolerance diameter and module in mm, as the pitch tolerance button of the gear
		/// parameters works them out: AGMA 2009 through the concave reference point of the master
		/// grid, the others at mid face.
		/// </summary>
		private void ToleranceGeometry(out double diameter, out double module)
		{
			BevelGear gear = bvMeasure.bvGear;
			BasicParam param = gear.BasicParams;
			double unit = IsInch ? 25.4 : 1.0;
			// In English units NormModule holds the diametral pitch.
			module = IsInch ? (param.NormModule != 0.0 ? 25.4/param.NormModule : 0.0) : param.NormModule;
			diameter = 2*(param.OuterPitchConeDist - 0.5*param.ToothWidth)*Math.Sin(param.ConePitch.halfAngle*Math.PI/180.0)*unit;
			if (param.EvalStandard == EvaluationStandards.AGMA_2009 && gear.MasterFlk != null && gear.MasterFlk.NominalPointsMatrix != null)
			{
				PointsMatrix m = gear.MasterFlk.NominalPointsMatrix;
				int r = gear.MasterFlk.ConcaveRefPointLine - 1;
				int c = gear.MasterFlk.ConcaveRefPointColumn - 1;
				if (r >= 0 && c >= 0 && r < m.CC_Rows && c < m.CC_Columns && m.ConcavePoints[r, c] != null)
				{
					DrarenoBevelPoint p = m.ConcavePoints[r, c];
					diameter = 2*Math.Sqrt(p.X*p.X + p.Y*p.Y)*unit;
				}
			}
		}

		private int Grade(string item, double deviationMM, double diameter, double module)
		{
			return BevelPitchTolerance.Quality(bvMeasure.bvGear.BasicParams.EvalStandard, item, deviationMM*1000.0, diameter, module);
		}

		private void CalcPitchDev()
		{
			BevelGear gear = bvMeasure.bvGear;
			Pitch pitch = bvMeasure.measFeatures.featPitch;
			PitchDevInfo info = new PitchDevInfo();

			// Teeth with both flank points, in tooth order.
			ArrayList teeth = new ArrayList();
			ArrayList cvDev = new ArrayList();
			ArrayList ccDev = new ArrayList();
			SortedList measured = new SortedList();
			foreach (object item in pitch.MeasuredData)
			{
				PointsMatrix m = item as PointsMatrix;
				if (m != null && !measured.ContainsKey(m.Tooth))
					measured.Add(m.Tooth, m);
			}
			// Deviations are kept in mm; English units are converted.
			double unit = IsInch ? 25.4 : 1.0;
			foreach (DictionaryEntry entry in measured)
			{
				PointsMatrix m = (PointsMatrix)entry.Value;
				DrarenoBevelPoint cv = m.ConvexPoints != null && m.ConvexPoints.Length > 0 ? m.ConvexPoints[0, 0] : null;
				DrarenoBevelPoint cc = m.ConcavePoints != null && m.ConcavePoints.Length > 0 ? m.ConcavePoints[0, 0] : null;
				if (cv == null || cc == null)
					continue;
				DrarenoBevelPoint cvNom = PitchNominal(cv, m.Tooth, true);
				DrarenoBevelPoint ccNom = PitchNominal(cc, m.Tooth, false);
				if (cvNom == null || ccNom == null)
					continue;
				teeth.Add(m.Tooth);
				cvDev.Add(NormalDeviation(cv, cvNom)*unit);
				ccDev.Add(NormalDeviation(cc, ccNom)*unit);
			}

			int n = teeth.Count;
			// The pitch from the last tooth back to the first closes the circle only when every
			// tooth was measured.
			bool closed = n > 1 && n == gear.BasicParams.ToothNum;
			double[] cvF, cvfp, cvfu, ccF, ccfp, ccfu;
			PitchSeries(cvDev, closed, out cvF, out cvfp, out cvfu);
			PitchSeries(ccDev, closed, out ccF, out ccfp, out ccfu);

			bool rightIsConvex = gear.BasicParams.IsConvexOnRightSide;
			double[] rF = rightIsConvex ? cvF : ccF, lF = rightIsConvex ? ccF : cvF;
			double[] rfp = rightIsConvex ? cvfp : ccfp, lfp = rightIsConvex ? ccfp : cvfp;
			double[] rfu = rightIsConvex ? cvfu : ccfu, lfu = rightIsConvex ? ccfu : cvfu;

			// Runout: the radial shift of a tooth moves both flanks alike.
			double[] runout = new double[n];
			double mean = 0.0;
			for (int i = 0; i < n; i++)
			{
				runout[i] = ((double)cvDev[i] + (double)ccDev[i])/2.0;
				mean += runout[i]/n;
			}
			info.devFr = new double[n];
			for (int i = 0; i < n; i++)
			{
				info.devFr[i] = runout[i] - mean;
				int tooth = (int)teeth[i];
				info.devFpi.Add(new PitchDevData(lF[i], rF[i], tooth));
				info.devfpi.Add(new PitchDevData(lfp[i], rfp[i], tooth));
				info.devfui.Add(new PitchDevData(lfu[i], rfu[i], tooth));
			}

			info.FpLeft = Range(lF);
			info.FpRight = Range(rF);
			// Without the closing pitch the first single pitch, and the first two adjacent
			// differences, are not known.
			int fpFrom = closed ? 0 : 1;
			int fuFrom = closed ? 0 : 2;
			info.fpLeft = MaxAbs(Tail(lfp, fpFrom));
			info.fpRight = MaxAbs(Tail(rfp, fpFrom));
			info.fuLeft = MaxAbs(Tail(lfu, fuFrom));
			info.fuRight = MaxAbs(Tail(rfu, fuFrom));
			info.RpLeft = Range(Tail(lfp, fpFrom));
			info.RpRight = Range(Tail(rfp, fpFrom));
			info.Fr = Range(runout);

			PitchTolerance tol = pitch.EvaParams.tolPitch;
			info.FpLeftTol = rightIsConvex ? tol.totalIndexVariationCC : tol.totalIndexVariationCV;
			info.FpRightTol = rightIsConvex ? tol.totalIndexVariationCV : tol.totalIndexVariationCC;
			info.fpLeftTol = rightIsConvex ? tol.pitchVariationCC : tol.pitchVariationCV;
			info.fpRightTol = rightIsConvex ? tol.pitchVariationCV : tol.pitchVariationCC;
			info.fuLeftTol = rightIsConvex ? tol.adjacentPitchVariationCC : tol.adjacentPitchVariationCV;
			info.fuRightTol = rightIsConvex ? tol.adjacentPitchVariationCV : tol.adjacentPitchVariationCC;
			info.RpLeftTol = rightIsConvex ? tol.spacingVariationCC : tol.spacingVariationCV;
			info.RpRightTol = rightIsConvex ? tol.spacingVariationCV : tol.spacingVariationCC;
			info.FrTol = pitch.EvaParams.tolRunout.totalRunoutErr;

			double diameter, module;
			ToleranceGeometry(out diameter, out module);
			info.FpLeftQact = Grade("Fp", info.FpLeft, diameter, module);
			info.FpRightQact = Grade("Fp", info.FpRight, diameter, module);
			info.fpLeftQact = Grade("fp", info.fpLeft, diameter, module);
			info.fpRightQact = Grade("fp", info.fpRight, diameter, module);
			info.fuLeftQact = Grade("fu", info.fuLeft, diameter, module);
			info.fuRightQact = Grade("fu", info.fuRight, diameter, module);
			info.RpLeftQact = Grade("Rp", info.RpLeft, diameter, module);
			info.RpRightQact = Grade("Rp", info.RpRight, diameter, module);
			info.FrQact = Grade("Fr", info.Fr, diameter, module);

			double qnom = gear.BasicParams.QualityNumber;
			info.FpLeftQnom = info.FpRightQnom = qnom;
			info.fpLeftQnom = info.fpRightQnom = qnom;
			info.fuLeftQnom = info.fuRightQnom = qnom;
			info.RpLeftQnom = info.RpRightQnom = qnom;
			info.FrQnom = qnom;

			pitch.DeviationData = info;
		}

		/// <summary>
		/// From the flank position deviations per tooth: the index deviation against the first
		/// tooth, the single pitch deviation (this tooth minus the one before) and the difference
		/// of adjacent single pitches. Pitch values that would need the closing pitch are 0 unless
		/// the circle is closed.
		/// </summary>
		private static void PitchSeries(ArrayList dev, bool closed, out double[] F, out double[] fp, out double[] fu)
		{
			int n = dev.Count;
			F = new double[n];
			fp = new double[n];
			fu = new double[n];
			for (int i = 0; i < n; i++)
			{
				F[i] = (double)dev[i] - (double)dev[0];
				if (i > 0)
					fp[i] = (double)dev[i] - (double)dev[i - 1];
				else if (closed)
					fp[i] = (double)dev[0] - (double)dev[n - 1];
			}
			for (int i = 0; i < n; i++)
			{
				if (i > 1 || (i == 1 && closed))
					fu[i] = fp[i] - fp[i - 1];
				else if (i == 0 && closed)
					fu[i] = fp[0] - fp[n - 1];
			}
		}

		private static double[] Tail(double[] values, int from)
		{
			if (from >= values.Length)
				return new double[0];
			double[] tail = new double[values.Length - from];
			Array.Copy(values, from, tail, 0, tail.Length);
			return tail;
		}

		private static double MaxAbs(double[] values)
		{
			double max = 0.0;
			foreach (double v in values)
				max = Math.Max(max, Math.Abs(v));
			return max;
		}

		#endregion
	}
}
