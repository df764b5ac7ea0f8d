/*
 * Settings object for the character code form that sets its version field to 2; each override only
 * calls its base, adding no settings of its own.
 */
namespace CharacterCodes {
	public class ViewerSettings : Crypto.AppSettings {

		public ViewerSettings() {
			this.version = 2;
		}

		public override void ResetDefaults() {
			base.ResetDefaults();
		}

		protected override void ReadFrom(global::Framework.StreamSource source) {
			base.ReadFrom(source);
		}

		protected override void WriteTo(global::Framework.SettingsSnapshot snapshot) {
			base.WriteTo(snapshot);
		}

	}

}
