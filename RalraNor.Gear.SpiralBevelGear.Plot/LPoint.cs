namespace RalraNor.Gear.SpiralBevelGear.Plot
{
    /// <summary>
    /// This is a struct, so assigning or passing an LPoint copies it, and edits to the copy leave
    /// the original unchanged.
    /// </summary>
    public struct LPoint
    {
        public double x; // position along a generator of C (horz)
        public double y; // position parallel to the datum line, (vert)
        public double p; // dangle
        public double d; // dispangle
        public int cls;  // curve index (left,right,cutter)
        public int pta;  // pt-absolute index
        public int dva;  // dev-absolute index
    }
}
