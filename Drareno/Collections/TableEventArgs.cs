using System;
using Drareno.Util;

namespace Drareno.Collections {
	/// <summary>
	/// <c>TableEvent</c>s are announced on any change in a <see cref="Table"/>. The announced objects are instances of <see cref="TableEventArgs"/>.
	/// </summary>
	public class TableEventArgs : EventArgs {
        /// <summary>
        /// Specifies the cause of the event.
        /// </summary>
        public enum OpCode
        {
            /// <summary>
            /// The numeric values are explicit, so code that reads the raw number keeps its
            /// meaning.
            /// </summary>
            ItemChanged = 0,
            DimensionChanged = 1,
            LayoutChanged = 2,
            TableDisposed = 3
		}
		private OpCode	_tag;
		private int		_arg;

		/// <summary>
		/// Initializes a new <c>TableEventArgs</c> with a tag and the index of the item if applicable.
		/// </summary>
		public TableEventArgs( OpCode t, int arg ) {
			_tag = t;
			_arg = arg;
		}

		/// <summary>
		/// Gets the tag containing the particular cause of the event.
		/// </summary>
		public OpCode Tag {
			get { return _tag; }
		}

		/// <summary>
		/// Gets the index of the item that caused the event (if applicable).
		/// </summary>
		public int Index {
			// Set only for item events; for table-level events it is 0.
			get { return _arg; }
		}

		/// <summary>Returns a string that describes the event's cause.</summary>
		public override string ToString() {
            return "[TableEventArgs] tag: " +
                _tag + ", index: " + _arg;
		}
	}
}
