namespace Lorvalor.Platform.Modules.IO.Keyboard {
	using Lorvalor.Platform.Configuration.Types.Settings;
	using Lorvalor.Platform.Modules.Interfaces.Base.Interfaces;
	using Model;

	/// <summary>
	/// Reads the keyboard settings sent with a show request.
	/// </summary>
	internal class SettingsProcessor {
		private readonly ILogger _logger;

		public SettingsProcessor(ILogger logger) {
			_logger = logger;
		}

		/// <summary>
		/// Settings from the parameters; without parameters every setting keeps its default.
		/// </summary>
		public KeyboardSettingsContract Process(SettingsParameters settings) {
			return settings == null
				? new KeyboardSettingsContract()
				: settings.EmitContract<KeyboardSettingsContract>(_logger);
		}
	}
}
