/*
 * Marker symbols are numbered partly by explicit values and partly by counting on from the
 * previous member, with short codes and long names as aliases.
 */
namespace Drareno.Drawing
{
	/// <summary>
	/// List of valid symbols for Parameters of a data series
	/// </summary>
	public enum MarkerId
	{
		NoMrk = 0, None = 0,
		Csh = 1, Crosshair = 1,
		/// <summary>
		/// Arw is 2 but Arrow counts on to 3, unlike Cir and Circle, which are both 4; likewise Ast
		/// is 6 and Asterisk 7, and Sec is 12 and Section 13.
		/// </summary>
		Arw = 2, Arrow,
		Cir = 4, Circle = 4,
		Box,
		Ast = 6, Asterisk,	DoubleAsterisk,
		Crt = 9, Caret = 9,
		YLin, RLin,
		Sec = 12, Section,
		Tri = 14, Triangle = 14, DoubleTriangle,
		DAw, DoubleArrow,
		Ring, Tripod, Cross, DoubleCross, Star, Octagon,
		Compass, Clock, Flag,
		Exclamation, Questionmark,
		Plus, Minus,
		Smiley, Grumpey, IndiffSmiley,
		Lightning, RefPoint, Pentagram,
		HorLine, VertLine,
		M00 = None, Point = None, Rect = Box, Square = Box, RTriang = Triangle, TrArrow = Arw
	}
}
