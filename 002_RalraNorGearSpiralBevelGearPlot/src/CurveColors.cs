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
        Cyan = 516
   }
}
