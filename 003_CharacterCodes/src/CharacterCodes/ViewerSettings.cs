namespace CharacterCodes {
	public class ViewerSettings : Crypto.AppSettings {

		public ViewerSettings() {
			this.b = 2;
		}

		/// <summary>
		/// Each override only defers to the base implementation.
		/// </summary>
		public override void ResetDefaults() {
			base.ResetDefaults();
		}

		protected override void ReadFrom(global::Framework.StreamSource style) {
			base.ReadFrom(style);
		}

		protected override void WriteTo(global::Framework.SettingsSnapshot theme) {
			base.WriteTo(theme);
		}

	}

}
