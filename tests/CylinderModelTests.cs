using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using RalraNor.Gear.CylinderGear.Lib;
using RalraNor.Gear.SpiralBevelGear.Lib;
using Xunit;

namespace Gear.Tests
{
	public class CylinderModelTests
	{
		[Fact]
		public void AnalysisWithMeasuredDataIsSavedAndOpenedAsAPdg()
		{
			CylGear gear = new CylGear("G1");
			gear.BasicParams.ToothNum = 31;
			gear.BasicParams.AddendumModifier = 0.25;
			gear.BasicParams.HelixDirection = CYGearHelixDirection.Left;
			CYGMeasure mes = new CYGMeasure(gear);
			mes.measParams.TypeOfBoundary = BoundaryType.Cylinder;
			mes.measParams.ProbeFile4ProfNLead = "PRB2";
			ToothPoints tooth = new ToothPoints();
			tooth.ToothIndex = 17;
			tooth.RightPoints.Add(new DrarenoBevelPoint(40, -2, 0.4, 0.1, -0.99, 0, 2.0));
			mes.measFeatures.featProfile.MeasuredData.Add(tooth);
			mes.measFeatures.featPitch.LeftPoints.Add(new DrarenoBevelPoint(40, 0, -10, 0, 0, 1, 2.0));
			mes.measFeatures.featTipRoot.majDiam = 86.21;
			mes.IsProfileMeasured = true;
			CYGAnalysis eva = new CYGAnalysis(mes);
			eva.plotInfo.PartNumber = "PN-7";

			// the .pdg layout FormMain writes: schema number, gear type, analysis
			BinaryFormatter f = new BinaryFormatter();
			MemoryStream ms = new MemoryStream();
			f.Serialize(ms, 1);
			f.Serialize(ms, GearType.CylinderGear);
			f.Serialize(ms, eva);
			ms.Position = 0;
			Assert.Equal(1, (int)f.Deserialize(ms));
			Assert.Equal(GearType.CylinderGear, (GearType)f.Deserialize(ms));
			CYGAnalysis back = (CYGAnalysis)f.Deserialize(ms);

			CYGMeasure m = back.cylMeasure;
			Assert.Equal(31, m.cylGear.BasicParams.ToothNum);
			Assert.Equal(0.25, m.cylGear.BasicParams.AddendumModifier);
			Assert.Equal(CYGearHelixDirection.Left, m.cylGear.BasicParams.HelixDirection);
			Assert.Equal(BoundaryType.Cylinder, m.measParams.TypeOfBoundary);
			Assert.Equal("PRB2", m.measParams.ProbeFile4ProfNLead);
			Assert.True(m.IsProfileMeasured);
			DrarenoBevelPoint p = (DrarenoBevelPoint)((ToothPoints)m.measFeatures.featProfile.MeasuredData[0]).RightPoints[0];
			Assert.Equal(-0.99, p.J);
			Assert.Single(m.measFeatures.featPitch.LeftPoints);
			Assert.Equal(86.21, m.measFeatures.featTipRoot.majDiam);
			Assert.Equal("PN-7", back.plotInfo.PartNumber);
		}
	}
}
