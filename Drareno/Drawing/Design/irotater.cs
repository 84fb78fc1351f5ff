/*
 * Registers and unregisters ThreadStart callbacks with a rotater.
 */
using System.Threading;

namespace Drareno.Drawing.Design
{
	public interface IRotater
	{
		void Add(ThreadStart c);
		void Remove(ThreadStart c);

	}
}
