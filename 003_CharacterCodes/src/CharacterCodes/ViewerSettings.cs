namespace CharacterCodes {
	public class ViewerSettings : b.a {

		public ViewerSettings() {
			this.b = 2;
		}

		/// <summary>
		/// Each override only defers to the base implementation.
		/// </summary>
		public override void Initialize() {
			base.Initialize();
		}

		protected override void ApplyStyle(global::c.a style) {
			base.ApplyStyle(style);
		}

		protected override void ApplyTheme(global::d.B theme) {
			base.ApplyTheme(theme);
		}

	}

}
