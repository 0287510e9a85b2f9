/*
 * Wraps a KeyboardManager in the module lifecycle. Init moves the state from Unloaded through
 * Loading to Loaded and builds a fresh manager. Unload tears the manager down and returns to
 * Unloaded, and ApplyNewSettings is Unload followed by Init. Each state change is pushed to a
 * subject as an old/new pair.
 */
using System;
using System.ComponentModel.Composition;
using Lorvalor.Platform.Modules.Interfaces.Base.Interfaces;
using Lorvalor.Platform.Modules.Interfaces.Base.Types;
using Lorvalor.Platform.Modules.Interfaces.IO.Interfaces;
using Lorvalor.Platform.Modules.Interfaces.IO.Settings;
using System.Reactive.Subjects;

namespace Lorvalor.Platform.Modules.IO.Keyboard {
	[Export(typeof(IClientIOModule))]
	[ExportMetadata("Type", "KeyboardClientModule")]
	[ExportMetadata("Version", "1.0.0.0")]
	[ExportMetadata("RuntimeType", typeof(KeyboardClientModule))]
	public class KeyboardClientModule : IClientIOModule {
		public KeyboardClientModule()
		{

		}

		private ILogger Logger { get; set; }

		private KeyboardManager _keyboardManager;

		private ModuleState _state = ModuleState.Unloaded;
		public ModuleState State {
			get { return _state; }
			private set {
				// The change is published before the field is written, so a subscriber reading
				// State during OnNext still sees the old value.
				_stateChangeSubj.OnNext(new StateChange(_state, value));
				_state = value;
			}
		}

		private readonly Subject<StateChange> _stateChangeSubj = new Subject<StateChange>();

		public InitResult Init(IOModuleSettings settings) {
			// The state check comes before the null check, so a second Init throws
			// InvalidOperationException even when settings is null.
			if (State != ModuleState.Unloaded) {
				throw new InvalidOperationException("Module already initialized!");
			}

			if (settings == null) {
				throw new ArgumentNullException("settings");
			}

			Logger = settings.Logger;

			State = ModuleState.Loading;

			_keyboardManager = new KeyboardManager();
			_keyboardManager.Init(Logger);

			State = ModuleState.Loaded;

			return InitResult.Success;
		}

		public InitResult ApplyNewSettings(IOModuleSettings settings) {
			if (settings == null) {
				throw new ArgumentNullException("settings");
			}

			// unload module and reinit it with new settings
			Unload();
			// Unload above throws on a module that is still Unloaded, so this path needs a loaded
			// module; Init then builds a new KeyboardManager.
			return Init(settings);
		}

		public void Unload() {
			if (State == ModuleState.Unloaded) {
				throw new InvalidOperationException("Module not initialized!");
			}

			_keyboardManager.Unload();

			State = ModuleState.Unloaded;
		}
	}
}
