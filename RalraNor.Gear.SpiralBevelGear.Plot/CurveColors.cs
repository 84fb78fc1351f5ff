namespace RalraNor.Gear.SpiralBevelGear.Plot
{
    public enum CurveColors
    {
        Orchid = 0,
        /// <summary>
        /// Lowercase black (1) and Black (2) are separate members, so only the letter case tells
        /// them apart.
        /// </summary>
        black = 1,
        Black = 2,
        Red = 312, 
        Green = 313, 
        Blue = 512, 
        Yellow = 513, 
        Orange = 514, 
        GreenYellow = 515, 
        Cyan = 516,
        // The spellings of FormCYGEval. Its profile page draws the measured curve and the range
        // marks in FIFTHCURVE and the fitted line in SIXTHCURVE, where its helix page uses 312
        // and 512 for the same curves.
        BLUE = Blue, FIFTHCURVE = Red, SIXTHCURVE = Blue
   }
}
