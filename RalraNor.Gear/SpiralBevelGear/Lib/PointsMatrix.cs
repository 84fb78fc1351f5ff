namespace RalraNor.Gear.SpiralBevelGear.Lib
{
	using System;
	using System.Collections;

	/// <summary>
	/// The grid points of one tooth: a convex and a concave point matrix indexed [row, column],
	/// the start and end move points of each row, and the safe move points of the tooth.
	/// </summary>
	[Serializable]
	public class PointsMatrix
	{
		private int tooth;
		public int Tooth
		{
			get { return tooth; }
			set { tooth = value; }
		}

		private int cvRows;
		public int CV_Rows
		{
			get { return cvRows; }
		}

		private int cvColumns;
		public int CV_Columns
		{
			get { return cvColumns; }
		}

		private int ccRows;
		public int CC_Rows
		{
			get { return ccRows; }
		}

		private int ccColumns;
		public int CC_Columns
		{
			get { return ccColumns; }
		}

		/// <summary>
		/// Every entry starts as null until a point is stored in it.
		/// </summary>
		private DrarenoBevelPoint[,] convexPoints;
		public DrarenoBevelPoint[,] ConvexPoints
		{
			get { return convexPoints; }
			set { convexPoints = value; }
		}

		private DrarenoBevelPoint[,] concavePoints;
		public DrarenoBevelPoint[,] ConcavePoints
		{
			get { return concavePoints; }
			set { concavePoints = value; }
		}

		// One move point per row, before and after the row is probed.
		private DrarenoBevelPoint[] startCVMovePoints;
		public DrarenoBevelPoint[] StartCVMovePoints
		{
			get { return startCVMovePoints; }
			set { startCVMovePoints = value; }
		}

		private DrarenoBevelPoint[] endCVMovePoints;
		public DrarenoBevelPoint[] EndCVMovePoints
		{
			get { return endCVMovePoints; }
			set { endCVMovePoints = value; }
		}

		private DrarenoBevelPoint[] startCCMovePoints;
		public DrarenoBevelPoint[] StartCCMovePoints
		{
			get { return startCCMovePoints; }
			set { startCCMovePoints = value; }
		}

		private DrarenoBevelPoint[] endCCMovePoints;
		public DrarenoBevelPoint[] EndCCMovePoints
		{
			get { return endCCMovePoints; }
			set { endCCMovePoints = value; }
		}

		private ArrayList safeMovePoints = new ArrayList();
		public ArrayList SafeMovePoints
		{
			get { return safeMovePoints; }
			set { safeMovePoints = value; }
		}

		public PointsMatrix(int tooth, int cvRows, int cvColumns, int ccRows, int ccColumns)
		{
			this.tooth = tooth;
			this.cvRows = cvRows;
			this.cvColumns = cvColumns;
			this.ccRows = ccRows;
			this.ccColumns = ccColumns;
			convexPoints = new DrarenoBevelPoint[cvRows, cvColumns];
			concavePoints = new DrarenoBevelPoint[ccRows, ccColumns];
			startCVMovePoints = new DrarenoBevelPoint[cvRows];
			endCVMovePoints = new DrarenoBevelPoint[cvRows];
			startCCMovePoints = new DrarenoBevelPoint[ccRows];
			endCCMovePoints = new DrarenoBevelPoint[ccRows];
		}
	}
}
