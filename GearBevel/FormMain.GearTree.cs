/*
 * Fills the tvwParams tree view with the parameters of a cylinder gear, a spiral bevel gear or a
 * bevel gear evaluation, with one overload per object type. Each overload takes a beInit flag.
 * When it is true, the overload builds a skeleton whose rows carry labels only; when it is false,
 * it appends the object's current values after each label. Labels come from the "Gear.strings"
 * resource table of the executing assembly, except in the cylinder skeleton, which uses fixed
 * English text. The bevel and evaluation overloads call ClearTree before building, while the
 * cylinder overload adds its root to whatever the tree already holds.
 */
using System;
using System.Windows.Forms;
using RalraNor.Gear.CylinderGear.Lib;
using RalraNor.Gear.SpiralBevelGear.Lib;

namespace RalraNor.Gear
{
	public partial class FormMain : System.Windows.Forms.Form
	{
		#region DefaultCode

		#region AddItemsToTree

        /// <summary>
        /// Builds one root node for a cylinder gear with three levels: root, then the Name, type
        /// and geometry group rows, then one row per geometry parameter. Each row reads "label :
        /// value", and the value comes from the value's own ToString.
        /// </summary>
        public void AddItemsToTree(CylGear cylGear, bool beInit)
		{
            // A new ResourceManager is created on every call. GetString returns null for a key
            // missing from the table, and concatenation treats null as empty, so such a row would
            // start with " : ".
            System.Resources.ResourceManager val = new System.Resources.ResourceManager("Gear.strings", System.Reflection.Assembly.GetExecutingAssembly());

            // Set before any node is built so that the ImageIndex values below resolve against
            // imageListTreeView.
            tvwParams.ImageList = imageListTreeView;

            String strSam = "";
            String strTempStr = ""; 
            // node1 is the root, node2 a second-level row or group, and node3 a geometry row. Each
            // variable is reassigned many times, and a node already added to its parent stays
            // there when its variable is reused.
            TreeNode node1, node2, node3;
            
            if (!beInit)
            {
                strSam = val.GetString("Gear");
                node1 = new TreeNode(strSam);
                node1.ExpandAll();
                node1.ImageIndex = 1;
                // SelectedImageIndex is given the same index as ImageIndex, so the icon does not
                // change when the user selects the row.
                node1.SelectedImageIndex = 1;
                strSam = val.GetString("Name");
                // The name is appended as is, so a null or empty name leaves only the label and
                // separator.
                node2 = new TreeNode(strSam + " : " + cylGear.Name);
                node1.Nodes.Add(node2);
                strSam = val.GetString("GearType");
                strTempStr = val.GetString("CYGEAR");
                // This row always shows the localized "CYGEAR" text, whatever the gear's own
                // GearType is. That GearType value appears separately among the geometry rows.
                node2 = new TreeNode(strSam + " : " + strTempStr);
                node2.ImageIndex = 7;
                node2.SelectedImageIndex = 7;
                node1.Nodes.Add(node2);
                strSam = val.GetString("GeometryParameters");
                // node2 is reused here as the geometry group. The Name and type rows held by node2
                // earlier are already children of node1 and are not affected.
                node2 = new TreeNode(strSam);
                node2.ImageIndex = 10; 
                node2.SelectedImageIndex = 10;
                node2.ExpandAll();
                strSam = val.GetString("NumberOfTeeth");
                // With a tooth count of 25, the row reads the localized label followed by " :
                // 25". The geometry rows use two spaces after the colon, unlike the Name and type
                // rows.
                node3 = new TreeNode(strSam + " :  " + cylGear.BasicParams.ToothNum.ToString());
                node2.Nodes.Add(node3);
                strSam = val.GetString("NormalModule");
                // Both branches display NormModule. In non-metric units the same field is
                // presented under a fixed English "Diametral Pitch" label instead of the localized
                // module label.
                if (cylGear.BasicParams.Unit == CYGearUnit.Metric)
                {
                    node3 = new TreeNode(strSam + " :  " + cylGear.BasicParams.NormModule.ToString());
                }
                else
                {
                    node3 = new TreeNode("Diametral Pitch :  " + cylGear.BasicParams.NormModule.ToString());
                }
                node2.Nodes.Add(node3);
                strSam = val.GetString("PressureAngle");
                node3 = new TreeNode(strSam + " :  " + cylGear.BasicParams.PressAngle.ToString());
                node2.Nodes.Add(node3);
                strSam = val.GetString("HelixAngle");
                node3 = new TreeNode(strSam + " :  " + cylGear.BasicParams.HelixAngle.ToString());
                node2.Nodes.Add(node3);
                strSam = val.GetString("FaceWidth");
                node3 = new TreeNode(strSam + " :  " + cylGear.BasicParams.FaceWidth.ToString());
                node2.Nodes.Add(node3);
                strSam = val.GetString("AddendumModifier");
                node3 = new TreeNode(strSam + " :  " + cylGear.BasicParams.AddendumModifier.ToString());
                node2.Nodes.Add(node3);
                strSam = val.GetString("GearType");
                // GearType, Orientation and Unit are formatted with ToString, which for enum
                // values yields the member name.
                node3 = new TreeNode(strSam + " : " + cylGear.BasicParams.GearType.ToString());
                node2.Nodes.Add(node3);
                strSam = val.GetString("Orientation");
                node3 = new TreeNode(strSam + " :  " + cylGear.BasicParams.Orientation.ToString());
                node2.Nodes.Add(node3);
                strSam = val.GetString("Units");
                node3 = new TreeNode(strSam + " :  " + cylGear.BasicParams.Unit.ToString());
                node2.Nodes.Add(node3);
                
                // The geometry group is attached last, so it appears after the Name and type rows
                // under the root.
                node1.Nodes.Add(node2);
                // No clearing happens in this overload, so repeated calls each add another root
                // node to tvwParams.
                tvwParams.Nodes.Add(node1);
            }
            else
            {
                // The skeleton uses fixed English labels, not resource strings. Only ImageIndex is
                // set, so the selected icon falls back to the tree view's own SelectedImageIndex.
                TreeNode nodeAttri = new TreeNode("Cylinder Gear");
                nodeAttri.ExpandAll();
                nodeAttri.ImageIndex = 0;
                TreeNode node11 = new TreeNode("Name : ");
                nodeAttri.Nodes.Add(node11);
                TreeNode node21 = new TreeNode("Geometry Parameters");
                node21.ExpandAll();
                TreeNode node31 = new TreeNode("Number Of Teeth :  ");
                node21.Nodes.Add(node31);
                // Even in skeleton mode the unit is read from cylGear, so cylGear and its
                // BasicParams must be non-null here. The unit choice decides which of the two
                // pitch labels the empty row gets.
                if (cylGear.BasicParams.Unit == CYGearUnit.Metric)
                {
                    node31 = new TreeNode("Normal Module :  ");
                }
                else
                {
                    node31 = new TreeNode("Diametral Pitch :  ");
                }
                node21.Nodes.Add(node31);
                node31 = new TreeNode("Pressure Angle :  ");
                node21.Nodes.Add(node31);
                node31 = new TreeNode("Helix Angle :  ");
                node21.Nodes.Add(node31);
                node31 = new TreeNode("Face Width :  ");
                node21.Nodes.Add(node31);
                node31 = new TreeNode("Addendum Modifier :  ");
                node21.Nodes.Add(node31);
                node31 = new TreeNode("Gear Type : ");
                node21.Nodes.Add(node31);
                node31 = new TreeNode("Orientation :  ");
                node21.Nodes.Add(node31);
                node31 = new TreeNode("Unit :  ");
                node21.Nodes.Add(node31);
                nodeAttri.Nodes.Add(node21);
                // The skeleton has the same row order as the value branch but omits the separate
                // gear type row under the root.
                tvwParams.Nodes.Add(nodeAttri);
            }
	}

        /// <summary>
        /// Builds the spiral bevel gear tree in the same layout as the cylinder overload. It adds
        /// tooth-thickness, mounting and cone rows, and the cones form a fourth level of nodes.
        /// </summary>
        public void AddItemsToTree(RalraNor.Gear.SpiralBevelGear.Lib.BevelGear bvGear, bool beInit)
		{
            System.Resources.ResourceManager val = new System.Resources.ResourceManager("Gear.strings", System.Reflection.Assembly.GetExecutingAssembly());
            // ClearTree runs before the image list is set and before any node is built, so the
            // root added at the end is not affected by it.
            ClearTree(bvGear);
            tvwParams.ImageList = imageListTreeView;

            string strSam, strTempStr;
            
            // node4 holds the angle and apex rows inside each cone group.
            TreeNode node1, node2, node3, node4;
            
            if (!beInit)
            {
                strSam = val.GetString("Gear");
                node1 = new TreeNode(strSam);
                node1.ExpandAll();
                node1.ImageIndex = 1;
                node1.SelectedImageIndex = 1;
                strSam = val.GetString("Name");
                node2 = new TreeNode(strSam + " : " + bvGear.Name);
                node1.Nodes.Add(node2);
                strSam = val.GetString("GearType");
                strTempStr = val.GetString("BVGEAR");
                node2 = new TreeNode(strSam + " : " + strTempStr);
                node2.ImageIndex = 7;
                node2.SelectedImageIndex = 7;
                node1.Nodes.Add(node2);
                strSam = val.GetString("GeometryParameters");
                node2 = new TreeNode(strSam);
                node2.ImageIndex = 10; 
                node2.SelectedImageIndex = 10;
                node2.ExpandAll();
                strSam = val.GetString("NumberOfTeeth");
                node3 = new TreeNode(strSam + " :  " + bvGear.BasicParams.ToothNum.ToString());
                node2.Nodes.Add(node3);
                // Both branches display NormModule. Only the resource key of the label changes
                // with the unit, so the same field is read as a module in metric units and as a
                // diametral pitch otherwise.
                if (bvGear.BasicParams.Unit == RalraNor.Gear.SpiralBevelGear.Lib.BevelUnit.Metric)
                {
                    strSam = val.GetString("NormalModule");
                    node3 = new TreeNode(strSam + " :  " + bvGear.BasicParams.NormModule.ToString());
                }
                else
                {
                    strSam = val.GetString("DiametralPitch");
                    node3 = new TreeNode(strSam + " :  " + bvGear.BasicParams.NormModule.ToString());
                }
                node2.Nodes.Add(node3);
                strSam = val.GetString("MeanSpiralAngle");
                node3 = new TreeNode(strSam + " :  " + bvGear.BasicParams.MeanSpiralAngle.ToString());
                node2.Nodes.Add(node3);
                strSam = val.GetString("ToothWidth");
                node3 = new TreeNode(strSam + " :  " + bvGear.BasicParams.ToothWidth.ToString());
                node2.Nodes.Add(node3);
                strSam = val.GetString("OuterPitchConeDistance");
                node3 = new TreeNode(strSam + " :  " + bvGear.BasicParams.OuterPitchConeDist.ToString());
                node2.Nodes.Add(node3);
                strSam = val.GetString("GearType");
                node3 = new TreeNode(strSam + " : " + bvGear.BasicParams.GearType.ToString());
                node2.Nodes.Add(node3);
                strSam = val.GetString("GearOrientation");
                node3 = new TreeNode(strSam + " :  " + bvGear.BasicParams.Orientation.ToString());
                node2.Nodes.Add(node3);
                strSam = val.GetString("Units");
                node3 = new TreeNode(strSam + " :  " + bvGear.BasicParams.Unit.ToString());
                node2.Nodes.Add(node3);

                // From here on the rows show mounting correction, mounting distance, difference
                // angle and the tooth-thickness measures. They are all children of the same
                // geometry group.
                strSam = val.GetString("CorrectionValueForMountingDistance");
                node3 = new TreeNode(strSam + " :  " + bvGear.BasicParams.CorrectionValue.ToString());
                node2.Nodes.Add(node3);
                strSam = val.GetString("MountingDistance");
                node3 = new TreeNode(strSam + " :  " + bvGear.BasicParams.MountingDist.ToString());
                node2.Nodes.Add(node3);
                strSam = val.GetString("DifferenceAngle");
                node3 = new TreeNode(strSam + " :  " + bvGear.BasicParams.DifferenceAngle.ToString());
                node2.Nodes.Add(node3);
                strSam = val.GetString("DistanceOfChordalThicknessFromPitchConeApex");
                // These rows dereference BasicParams.ToothThickness, so that nested object must
                // exist when beInit is false.
                node3 = new TreeNode(strSam + " : " + bvGear.BasicParams.ToothThickness.DistToApex.ToString());
                node2.Nodes.Add(node3);
                strSam = val.GetString("ChordalToothThickness");
                node3 = new TreeNode(strSam + " :  " + bvGear.BasicParams.ToothThickness.ChordalThick.ToString());
                node2.Nodes.Add(node3);
                strSam = val.GetString("CircularToothThickness");
                node3 = new TreeNode(strSam + " :  " + bvGear.BasicParams.ToothThickness.CircularThick.ToString());
                node2.Nodes.Add(node3);
                strSam = val.GetString("RadiusForCircularToothThickness");
                node3 = new TreeNode(strSam + " :  " + bvGear.BasicParams.ToothThickness.RadCircularThick.ToString());
                node2.Nodes.Add(node3);
                strSam = val.GetString("ZCoordinateForCircularToothThickness");
                node3 = new TreeNode(strSam + " :  " + bvGear.BasicParams.ToothThickness.ZCoordCircularThick.ToString());
                node2.Nodes.Add(node3);
                // Each of the three cones follows one pattern. A label-only group node gets a
                // half-angle row and an apex Z-coordinate row, and is then attached to the
                // geometry group after both children.
                strSam = val.GetString("PitchCone");
                node3 = new TreeNode(strSam);
                strSam = val.GetString("HalfPitchConeAngle");
                // The cone values are read from the lower-case fields halfAngle and zCoordOfApex
                // of ConePitch, ConeFace and ConeRoot.
                node4 = new TreeNode(strSam + " : " + bvGear.BasicParams.ConePitch.halfAngle.ToString());
                node3.Nodes.Add(node4);
                strSam = val.GetString("ZCoordinateOfPitchConeApex");
                node4 = new TreeNode(strSam + " : " + bvGear.BasicParams.ConePitch.zCoordOfApex.ToString());
                node3.Nodes.Add(node4);
                node2.Nodes.Add(node3);

                strSam = val.GetString("FaceCone");
                node3 = new TreeNode(strSam);
                strSam = val.GetString("HalfFaceConeAngle");
                node4 = new TreeNode(strSam + " : " + bvGear.BasicParams.ConeFace.halfAngle.ToString());
                node3.Nodes.Add(node4);
                strSam = val.GetString("ZCoordinateOfFaceConeApex");
                node4 = new TreeNode(strSam + " : " + bvGear.BasicParams.ConeFace.zCoordOfApex.ToString());
                node3.Nodes.Add(node4);
                node2.Nodes.Add(node3);

                strSam = val.GetString("RootCone");
                node3 = new TreeNode(strSam);
                strSam = val.GetString("HalfRootConeAngle");
                node4 = new TreeNode(strSam + " : " + bvGear.BasicParams.ConeRoot.halfAngle.ToString());
                node3.Nodes.Add(node4);
                strSam = val.GetString("ZCoordinateOfRootConeApex");
                node4 = new TreeNode(strSam + " : " + bvGear.BasicParams.ConeRoot.zCoordOfApex.ToString());
                node3.Nodes.Add(node4);
                node2.Nodes.Add(node3);

                // TipType and AngleBetweenTips are added with labels only, even in value mode.
                // They read nothing from bvGear.
                strSam = val.GetString("TipType");
                node3 = new TreeNode(strSam + " : ");
                node2.Nodes.Add(node3);
                strSam = val.GetString("AngleBetweenTips");
                node3 = new TreeNode(strSam + ": ");
                node2.Nodes.Add(node3);

                // The geometry group joins the root only after all its rows and cone groups are
                // built. The root is then added to tvwParams as the only node this call adds.
                node1.Nodes.Add(node2);
                tvwParams.Nodes.Add(node1);
            }
            else
            {
                // This skeleton uses localized labels, unlike the cylinder skeleton. Apart from
                // the ClearTree call it reads nothing from bvGear.
                strSam = val.GetString("BevelGear");
                TreeNode nodeAttri = new TreeNode(strSam);
                nodeAttri.ExpandAll();
                nodeAttri.ImageIndex = 0;
                strSam = val.GetString("Name");
                TreeNode node11 = new TreeNode(strSam + " : " );
                nodeAttri.Nodes.Add(node11);
                strSam = val.GetString("GeometryParameters");
                TreeNode node21 = new TreeNode(strSam);
                node21.ExpandAll();
                strSam = val.GetString("NumberOfTeeth");
                TreeNode node31 = new TreeNode(strSam + " :  ");
                node21.Nodes.Add(node31);
                // The skeleton always uses the "NormalModule" key, because this branch does not
                // check the unit as the value branch does.
                strSam = val.GetString("NormalModule");
                node31 = new TreeNode(strSam + " :  ");
                node21.Nodes.Add(node31);
                strSam = val.GetString("MeanSpiralAngle");
                node31 = new TreeNode(strSam + " :  ");
                node21.Nodes.Add(node31);
                strSam = val.GetString("ToothWidth");
                node31 = new TreeNode(strSam + " :  ");
                node21.Nodes.Add(node31);
                strSam = val.GetString("OuterPitchConeDistance");
                node31 = new TreeNode(strSam + " :  ");
                node21.Nodes.Add(node31);
                strSam = val.GetString("GearType");
                node31 = new TreeNode(strSam + " : ");
                node21.Nodes.Add(node31);
                strSam = val.GetString("GearOrientation");
                node31 = new TreeNode(strSam + " :  ");
                node21.Nodes.Add(node31);
                strSam = val.GetString("Units");
                node31 = new TreeNode(strSam + " :  ");
                node21.Nodes.Add(node31);

                strSam = val.GetString("CorrectionValueForMountingDistance");
                node31 = new TreeNode(strSam + " :  ");
                node21.Nodes.Add(node31);
                strSam = val.GetString("MountingDistance");
                node31 = new TreeNode(strSam + " :  ");
                node21.Nodes.Add(node31);
                strSam = val.GetString("DifferenceAngle");
                node31 = new TreeNode(strSam + " :  ");
                node21.Nodes.Add(node31);
                strSam = val.GetString("DistanceOfChordalThicknessFromPitchConeApex");
                node31 = new TreeNode(strSam + " : ");
                node21.Nodes.Add(node31);
                strSam = val.GetString("ChordalToothThickness");
                node31 = new TreeNode(strSam + " :  ");
                node21.Nodes.Add(node31);
                strSam = val.GetString("CircularToothThickness");
                node31 = new TreeNode(strSam + " :  ");
                node21.Nodes.Add(node31);
                strSam = val.GetString("RadiusForCircularToothThickness");
                node31 = new TreeNode(strSam + " :  ");
                node21.Nodes.Add(node31);
                strSam = val.GetString("ZCoordinateForCircularToothThickness");
                node31 = new TreeNode(strSam + " :  ");
                node21.Nodes.Add(node31);
                // The cone groups repeat the value-branch pattern with empty values. node41 is
                // reused for each pair of child rows.
                strSam = val.GetString("PitchCone");
                node31 = new TreeNode(strSam);
                strSam = val.GetString("HalfPitchConeAngle");
                TreeNode node41 = new TreeNode(strSam + " : ");
                node31.Nodes.Add(node41);
                strSam = val.GetString("ZCoordinateOfPitchConeApex");
                node41 = new TreeNode(strSam + " : ");
                node31.Nodes.Add(node41);
                node21.Nodes.Add(node31);

                strSam = val.GetString("FaceCone");
                node31 = new TreeNode(strSam);
                strSam = val.GetString("HalfFaceConeAngle");
                node41 = new TreeNode(strSam + " : ");
                node31.Nodes.Add(node41);
                strSam = val.GetString("ZCoordinateOfFaceConeApex");
                node41 = new TreeNode(strSam + " : ");
                node31.Nodes.Add(node41);
                node21.Nodes.Add(node31);

                strSam = val.GetString("RootCone");
                node31 = new TreeNode(strSam);
                strSam = val.GetString("HalfRootConeAngle");
                node41 = new TreeNode(strSam + " : ");
                node31.Nodes.Add(node41);
                strSam = val.GetString("ZCoordinateOfRootConeApex");
                node41 = new TreeNode(strSam + " : ");
                node31.Nodes.Add(node41);
                node21.Nodes.Add(node31);

                strSam = val.GetString("TipType");
                node31 = new TreeNode(strSam + " : ");
                node21.Nodes.Add(node31);
                strSam = val.GetString("AngleBetweenTips");
                node31 = new TreeNode(strSam + ": ");
                node21.Nodes.Add(node31);

                nodeAttri.Nodes.Add(node21);
                tvwParams.Nodes.Add(nodeAttri);
            }
		}

		/// <summary>
		/// Delegates to the parameterless AddItemsToTree overload, not to any of the three
		/// overloads that take a beInit flag.
		/// </summary>
		public void InitItemsTree()
		{
			AddItemsToTree();
		}

        /// <summary>
        /// Builds the evaluation tree. Plot information is read from evaBVGear, but every tolerance
        /// value is read from the form's mesBevel field, so mesBevel and its feature objects must
        /// be populated before a call with beInit false.
        /// </summary>
        public void AddItemsToTree(Analysis evaBVGear, bool beInit)
		{
            System.Resources.ResourceManager val = new System.Resources.ResourceManager("Gear.strings", System.Reflection.Assembly.GetExecutingAssembly());
            // As in the bevel overload, the tree is cleared before the image list is set and
            // before nodes are built.
            ClearTree(evaBVGear);

            tvwParams.ImageList = imageListTreeView;

            string strSam;

            // Each value row gets its own variable, but only the order of the Nodes.Add calls
            // decides display order. Renaming or reusing these variables does not change the tree.
            TreeNode node1, node2, node3, node4, node5, node6, node7, node8, node9, node10, node11,
                node12, node13, node14, node15, node16, node17, node18, node19, node20, node21;

            if (!beInit)
            {
                // The root "Evaluate" node holds two groups: plot information and features.
                strSam = val.GetString("Evaluate");
                node1 = new TreeNode(strSam);
                node1.ExpandAll();
                node1.ImageIndex = 3;
                node1.SelectedImageIndex = 3;
                strSam = val.GetString("PlotInformation");
                node2 = new TreeNode(strSam);
                node2.ExpandAll();
                node2.ImageIndex = 9;
                node2.SelectedImageIndex = 9;
                strSam = val.GetString("PartNumber");
                // The four plot-info rows show evaBVGear.plotInfo strings as is, so a null entry
                // leaves only the label and separator.
                node3 = new TreeNode(strSam + " : " + evaBVGear.plotInfo.PartNumber);
                node2.Nodes.Add(node3);
                strSam = val.GetString("SerialNumber");
                node3 = new TreeNode(strSam + " : " + evaBVGear.plotInfo.SerialNumber);
                node2.Nodes.Add(node3);
                strSam = val.GetString("MachineID");
                node3 = new TreeNode(strSam + " : " + evaBVGear.plotInfo.MachineID);
                node2.Nodes.Add(node3);
                strSam = val.GetString("Inspector");
                node3 = new TreeNode(strSam + " : " + evaBVGear.plotInfo.Inspector);
                node2.Nodes.Add(node3);
                // The plot-info group is attached before the features group is built, so it is
                // displayed first.
                node1.Nodes.Add(node2);

                strSam = val.GetString("Features");
                node2 = new TreeNode(strSam);
                node2.ExpandAll();
                node2.ImageIndex = 11;
                node2.SelectedImageIndex = 11;
                // The pitch and runout group gets ImageIndex 0 but no SelectedImageIndex, unlike
                // the groups above it.
                strSam = val.GetString("Pitch_Runout");
                node3 = new TreeNode(strSam);
                node3.ImageIndex = 0;
                strSam = val.GetString("TotalPitchError");
                // Each pitch tolerance adds two rows, CV then CC, that share one label. For
                // example, a label L with a CV value of 0.012 gives "L(CV) : 0.012", and the CC
                // row follows with the CC value.
                node4 = new TreeNode(strSam + "(CV) : " + mesBevel.measFeatures.featPitch.EvaParams.tolPitch.totalIndexVariationCV.ToString());
                node3.Nodes.Add(node4);
                node5 = new TreeNode(strSam + "(CC) : " + mesBevel.measFeatures.featPitch.EvaParams.tolPitch.totalIndexVariationCC.ToString());
                node3.Nodes.Add(node5);
                strSam = val.GetString("IndividualPitchError");
                node6 = new TreeNode(strSam + "(CV) : " + mesBevel.measFeatures.featPitch.EvaParams.tolPitch.pitchVariationCV.ToString());
                node3.Nodes.Add(node6);
                node7 = new TreeNode(strSam + "(CC) : " + mesBevel.measFeatures.featPitch.EvaParams.tolPitch.pitchVariationCC.ToString());
                node3.Nodes.Add(node7);
                strSam = val.GetString("AdjacentPitchError");
                node8 = new TreeNode(strSam + "(CV) : " + mesBevel.measFeatures.featPitch.EvaParams.tolPitch.adjacentPitchVariationCV.ToString());
                node3.Nodes.Add(node8);
                node9 = new TreeNode(strSam + "(CC) : " + mesBevel.measFeatures.featPitch.EvaParams.tolPitch.adjacentPitchVariationCC.ToString());
                node3.Nodes.Add(node9);
                strSam = val.GetString("PitchFluctuation");
                node10 = new TreeNode(strSam + "(CV) : " + mesBevel.measFeatures.featPitch.EvaParams.tolPitch.spacingVariationCV.ToString());
                node3.Nodes.Add(node10);
                node11 = new TreeNode(strSam + "(CC) : " + mesBevel.measFeatures.featPitch.EvaParams.tolPitch.spacingVariationCC.ToString());
                node3.Nodes.Add(node11);
                strSam = val.GetString("Runout");
                // Runout is the only single-row entry. It shows totalRunoutErr from tolRunout with
                // the "(Fr)" suffix.
                node12 = new TreeNode(strSam + "(Fr) : " + mesBevel.measFeatures.featPitch.EvaParams.tolRunout.totalRunoutErr.ToString());
                node3.Nodes.Add(node12);
                node2.Nodes.Add(node3);
                // node2 is attached to node1 here, before the topograph group exists. Adding
                // node13 to node2 later still shows it under Features, because node2 is the same
                // object already held by node1.
                node1.Nodes.Add(node2);
                // The topograph tolerances come from featTopograph.EvalParams.Tolerance, again
                // from mesBevel. They use the same CV and CC row pairs as the pitch rows.
                strSam = val.GetString("Topograph");
                node13 = new TreeNode(strSam);
                node13.ImageIndex = 0;
                strSam = val.GetString("TotalDeviation");
                node14 = new TreeNode(strSam + "(CV) : " + mesBevel.measFeatures.featTopograph.EvalParams.Tolerance.totalDeviationCV.ToString());
                node13.Nodes.Add(node14);
                node15 = new TreeNode(strSam + "(CC) : " + mesBevel.measFeatures.featTopograph.EvalParams.Tolerance.totalDeviationCC.ToString());
                node13.Nodes.Add(node15);
                strSam = val.GetString("LineAtFace");
                node16 = new TreeNode(strSam + "(CV) : " + mesBevel.measFeatures.featTopograph.EvalParams.Tolerance.lineAtFaceCV.ToString());
                node13.Nodes.Add(node16);
                node17 = new TreeNode(strSam + "(CC) : " + mesBevel.measFeatures.featTopograph.EvalParams.Tolerance.lineAtFaceCC.ToString());
                node13.Nodes.Add(node17);
                strSam = val.GetString("LineAtRoot");
                node18 = new TreeNode(strSam + "(CV) : " + mesBevel.measFeatures.featTopograph.EvalParams.Tolerance.lineAtRootCV.ToString());
                node13.Nodes.Add(node18);
                node19 = new TreeNode(strSam + "(CC) : " + mesBevel.measFeatures.featTopograph.EvalParams.Tolerance.lineAtRootCC.ToString());
                node13.Nodes.Add(node19);
                strSam = val.GetString("ProfileAtToe");
                node20 = new TreeNode(strSam + "(CV) : " + mesBevel.measFeatures.featTopograph.EvalParams.Tolerance.profileAtToeCV.ToString());
                node13.Nodes.Add(node20);
                node21 = new TreeNode(strSam + "(CC) : " + mesBevel.measFeatures.featTopograph.EvalParams.Tolerance.profileAtToeCC.ToString());
                node13.Nodes.Add(node21);
                strSam = val.GetString("ProfileAtHeel");
                // node30 and node31 are declared here instead of in the list above. They are only
                // further row variables.
                TreeNode node30 = new TreeNode(strSam + "(CV) : " + mesBevel.measFeatures.featTopograph.EvalParams.Tolerance.profileAtHeelCV.ToString());
                node13.Nodes.Add(node30);
                TreeNode node31 = new TreeNode(strSam + "(CC) : " + mesBevel.measFeatures.featTopograph.EvalParams.Tolerance.profileAtHeelCC.ToString());
                node13.Nodes.Add(node31);
                // Topograph becomes the second child of Features, after Pitch_Runout.
                node2.Nodes.Add(node13);

                // The root is added to tvwParams only after its whole subtree is built.
                tvwParams.Nodes.Add(node1);
            }
            else
            {
                // The skeleton holds an analysis root, two option rows and an empty plot-info
                // group. It has no feature rows and reads nothing from evaBVGear or mesBevel.
                strSam = val.GetString("Analysis");
                TreeNode nodeAttri = new TreeNode(strSam);
                nodeAttri.ExpandAll();
                nodeAttri.ImageIndex = 0;
                strSam = val.GetString("EvaluateTopography");
                // The option rows carry "? [True/False] : " as prompt text after the label, with
                // no value.
                TreeNode nodeOption = new TreeNode(strSam + "? [True/False] : ");
                nodeAttri.Nodes.Add(nodeOption);
                strSam = val.GetString("EvaluatePitch");
                nodeOption = new TreeNode(strSam + "? [True/False] : ");
                nodeAttri.Nodes.Add(nodeOption);
                strSam = val.GetString("PlotInformation");
                TreeNode nodePlotInfo = new TreeNode(strSam);
                nodePlotInfo.ExpandAll();
                strSam = val.GetString("PartNumber");
                TreeNode node31 = new TreeNode(strSam + " : ");
                nodePlotInfo.Nodes.Add(node31);
                strSam = val.GetString("SerialNumber");
                node31 = new TreeNode(strSam + " : ");
                nodePlotInfo.Nodes.Add(node31);
                strSam = val.GetString("MachineID");
                node31 = new TreeNode(strSam + " : ");
                nodePlotInfo.Nodes.Add(node31);
                strSam = val.GetString("Inspector");
                node31 = new TreeNode(strSam + " : ");
                nodePlotInfo.Nodes.Add(node31);
                nodeAttri.Nodes.Add(nodePlotInfo);
                tvwParams.Nodes.Add(nodeAttri);
            }
        }

        #endregion
        #endregion
    }
}
