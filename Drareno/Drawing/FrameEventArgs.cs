/*
 * Pairs a frame event op code with the frame it affects; both are set once in the constructor and
 * exposed read-only.
 */
using System;

namespace Drareno.Drawing
{
	public class FrameEventArgs : EventArgs
	{
		private FrameEventOpCode _tag;
		private IFrame _frame;

		public FrameEventArgs(FrameEventOpCode t, IFrame f) {
			_tag = t;
			_frame = f;
		}

		public FrameEventOpCode OpCode {
			get { return _tag; }
		}

		public IFrame Frame {
			get { return _frame; }
		}

		public override string ToString() {
			return "[FrameEventArgs] op=" + _tag + ", frame=" + _frame;
		}
	}
}
