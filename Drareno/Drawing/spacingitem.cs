/*
 * Callback taking four float spacing values named l, r, t and b.
 */
using Drareno.Serial;

namespace Drareno.Drawing 
{
	public delegate void SpacingObserver(float l,  float r,  float t,  float b);

}
