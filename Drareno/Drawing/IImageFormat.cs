/*
 * Image placement codes are sequential within the 0x0F00 bits rather than flags, so they can share
 * an integer with Align's lower bits.
 */
namespace Drareno.Drawing
{
	#region ImageAlign

	public enum ImageAlign
	{
		None = 0,
		Maximized = 0x0100,
		Stretched = 0x0200,
		Tiled = 0x0300,
		Brick = 0x0400,
		FlipX = 0x0500,
		FlipY = 0x0600,
		FlipXY = 0x0700,
		Plain = 0x0800,
		_ImageBitMask = 0x0F00,
		Unknown = None, Unused = None, ImageLeft = None
	}

	public interface IImageFormat
	{
		ImageAlign ImageAlign { get; set; }
		float ImageScale { get; set; }
	}
	#endregion
}
