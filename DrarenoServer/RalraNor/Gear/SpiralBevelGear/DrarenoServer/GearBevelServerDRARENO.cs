/*
 * Declares a serializable class whose only member is an empty parameterless constructor.
 */
using System;

namespace RalraNor.Gear.SpiralBevelGear.DrarenoServer
{
    [Serializable]
    public class GearBevelServerDRARENO
	{
        #region constructors

        public GearBevelServerDRARENO()
		{
        }

        #endregion
    }
}
