/*
 * Builds three ellipses through the centre of the bounding box, one in each coordinate plane, and
 * draws only those selected by Axes. Points fills them in the order XY, XZ, YZ, and Draw depends
 * on that order when it picks Lines[0], [1] and [2].
 */
using System.Drawing;
using Drareno.Drawing;
using Drareno.Util;

namespace Drareno.Drawing3D
{
	/// <summary>
	/// Represents three circles on the three ordinary
	/// planes.
	/// </summary>
	public class TriCircle : GridShape3D
	{
		public TriCircle()
		{
		}

		public TriCircle(float x0, float x1, float y0, float y1, float z0, float z1)
			: base (x0, x1, y0, y1, z0, z1)
		{
		}

		public AxisSet3D Axes
		{
			get {return _axes;}
			set 
			{
				if (_axes != value)
				{
					_axes = value;
					// Only a changed selection calls ResetPoints; assigning the same value does
					// nothing.
					ResetPoints();
				}
			}
		}

		public override Point3D[] Points 
		{
			get 
			{
				if (!_valid || (base.Points == null))
				{
					int n = this.GridSize;
					if (base.Points == null)
					{
						// Each loop yields 360/n + 1 points, counting both 0 and 360, plus one
						// slot for the closing SetPoint; n = 30 gives 14 per circle, 42 in 3
						// lines.
						int d = 360 / n + 2;
						InitPoints(3 * d, 3);
					}
					InitCounter();
					float x = (_x0 + _x1) / 2.0f;
					float y = (_y0 + _y1) / 2.0f;
					float z = (_z0 + _z1) / 2.0f;
					float rx = System.Math.Abs(_x1 - _x0) / 2.0f;
					float ry = System.Math.Abs(_y1 - _y0) / 2.0f;
					float rz = System.Math.Abs(_z1 - _z0) / 2.0f;

					// Iterate over X/Y-circle.
					for (int i = 0; i <= 360; i += n)
					{
						float xi = Math.SinF(i);
						float yi = Math.CosF(i);
						SetPoint(x + rx * xi, y + ry * yi, z);
					}
					SetPoint(); // close loop over circle

					// Iterate over X/Z-circle.
					for (int i = 0; i <= 360; i += n)
					{
						float xi = Math.SinF(i);
						float zi = Math.CosF(i);
						SetPoint(x + rx * xi, y, z + rz * zi);
					}
					SetPoint(); // close loop over circle

					// Iterate over Y/Z-circle.
					for (int i = 0; i <= 360; i += n)
					{
						float yi = Math.SinF(i);
						float zi = Math.CosF(i);
						SetPoint(x, y + ry * yi, z + rz * zi);
					}
					SetPoint(); // close loop over circle
					_valid = true;
				}
				return base.Points;
			}
		}

		private bool HasAxes(AxisSet3D set)
		{
			// True only when every bit of set is also present in _axes.
			return (_axes & set) == set;
		}		
		public override void Draw (Graphics g, Pen p, 
			IProjection project)
		{
			if (HasAxes(AxisSet3D.XY))
			{
				// Converts the stored line to screen coordinates just before drawing it.
				project.ProjectToScreen(Lines[0]);
				g.DrawLines(p, Lines[0]);
			}
			if (HasAxes(AxisSet3D.XZ))
			{
				project.ProjectToScreen(Lines[1]);
				g.DrawLines(p, Lines[1]);
			}
			if (HasAxes(AxisSet3D.YZ))
			{
				project.ProjectToScreen(Lines[2]);
				g.DrawLines(p, Lines[2]);
			}
		}

		AxisSet3D _axes = AxisSet3D.XYZ;
	}
}
