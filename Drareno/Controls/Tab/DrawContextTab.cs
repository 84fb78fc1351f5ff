/*
 * Shows a copy of a draw context in the property grid; the extended tab writes that copy back on
 * Apply.
 */
namespace Drareno.Controls.Tab {
	using System;
	using Drareno.Drawing;

	public class DrawContextTab : PropertyTab {
		protected DrawContext _orig, _copy;

		public DrawContextTab() {
			Name = "drawContextTab";
			Text = "Draw Context";
		}

		public DrawContext DrawContext {
			get {
				return _copy;
			}
			
			set {
				_orig = value;
				// Grid edits go to the copy, which the getter also returns.
				_copy = value.Copy();
				Selected = _copy;
			}
		}
	}
	
	public class ExtDrawContextTab : DrawContextTab {
		public ExtDrawContextTab() {
			ShowApply = true;
		}
		
		protected override void OnApply(EventArgs e) {
			// Copies the edited values into the original before raising Apply.
			_orig.Set(_copy);
			base.OnApply(e);
		}
	}
}
