/*
 * Owns the on-screen keyboard popup and its view model, driven by three event bus subscriptions:
 * show or hide, reset position, and drag. Init subscribes and builds the popup on the application
 * dispatcher, and each handler then runs its work on the popup's dispatcher. ShowKeyboard turns
 * incoming settings into a contract through SettingsProcessor and applies it with Update, which
 * picks a theme, sizes the popup and recomputes fonts. Position resets and fades run as
 * storyboards, and their final values are also written directly on completion.
 */
namespace Lorvalor.Platform.Modules.IO.Keyboard {
	using System;
	using System.Windows;
	using System.Windows.Controls.Primitives;
	using System.Windows.Media.Animation;
	using Common.Attributes;
	using Common.Attributes.Enums;
	using Events;
	using Events.Events;
	using Lorvalor.Platform.Modules.Interfaces.Base.Interfaces;
	using DraraVex;
	using Model;
	using Properties;
	using View;
	using ViewModel;

	public class KeyboardManager
	{
		private const int ANIMATION_LEN = 400;

		/// <summary>
		/// Set on the first Init and never cleared, so calling Init again on the same instance
		/// after Unload returns without resubscribing.
		/// </summary>
		private bool _isInited;

		private KeyboardViewModel _keyboardViewModel;
		private Popup _keyboardPopup;

		private IDisposable _showKeyboardEventDisp = null;
		private IDisposable _resetKeyboardEventDisp = null;
		private IDisposable _keyboardDragActionDisp = null;

		private SettingsProcessor _settingsProcessor;

		#region Animation storyboards

		/// <summary>
		/// The storyboards currently running, kept so a new run can stop the old one first.
		/// </summary>
		private Storyboard _actualResetPositionStoryboard;
		private Storyboard _actualOpacityStoryboard;

		#endregion

		[ThreadSafety(SafetyKind.CriticalCodeSectionOnly)]
		public void Init(ILogger logger) {
			if (_isInited) {
				return;
			}

			_isInited = true;

			if (_settingsProcessor == null) {
				_settingsProcessor = new SettingsProcessor(logger);
			}

			// The subscriptions are kept so Unload can dispose them; handlers can be called off
			// the UI thread, so each one invokes on the popup's dispatcher.
			_showKeyboardEventDisp = EventBus.Instance.SubscribeToEvent<ShowKeyboardEvent>(SubscribingModules.All, ShowKeyboard);
			_resetKeyboardEventDisp = EventBus.Instance.SubscribeToEvent<ResetKeyboardEvent>(SubscribingModules.All, ResetKeyboard);
			_keyboardDragActionDisp = EventBus.Instance.SubscribeToEvent<KeyboardDragAction>(SubscribingModules.All, DragKeyboard);

			// Create popup
			Application.Current.Dispatcher.Invoke(new Action(() => {
				_keyboardViewModel = new KeyboardViewModel {
					// set default theme
					Theme = new Model.Themes.Dark.DarkKeyboardTheme()
				};
				_keyboardPopup = new KeyboardPopup {
					HorizontalOffset = 0,
					VerticalOffset = 0,
					Placement = PlacementMode.Center,
					StaysOpen = true,
					DataContext = _keyboardViewModel
				};
				if (_keyboardPopup.Child != null) {
					// Content starts fully transparent, so the first show fades in from 0.
					_keyboardPopup.Child.Opacity = 0;
				}
			}));
		}

		private void ResetKeyboard(ResetKeyboardEvent obj) {
			// bring back to default position if settings file changed
			_keyboardPopup?.Dispatcher.Invoke(new Action(ResetPositionAnimated));
		}

		private void DragKeyboard(KeyboardDragAction e) {
			// The popup follows the pointer so that the pointer stays in its middle.
			_keyboardPopup?.Dispatcher.Invoke(new Action(() => {
				if (_keyboardPopup == null) {
					return;
				}
				// Example: for a 600-wide popup with the pointer at X 400 inside the keyboard, the
				// offset grows by 400 - 300 = 100.
				_keyboardPopup.HorizontalOffset += e.Offset.X - _keyboardPopup.Width / 2;
				_keyboardPopup.VerticalOffset += e.Offset.Y - _keyboardPopup.Height / 2;
			}));
		}

		private void ShowKeyboard(ShowKeyboardEvent e) {
			// this is called from editor thread and will call UI updates
			_keyboardPopup?.Dispatcher?.Invoke(new Action(() => {
				var settings = e.Settings;

				VirtualKeyboardManager.Instance.VirtualKeyboardDisplayed = e.Show;

				// apply new settings to keyboards
				Update(_settingsProcessor.Process(settings));

				// Hiding closes the popup at once, so no fade-out is seen; the opacity call below
				// then only leaves the content at 0 for the next show.
				if (e.Show) {
					_keyboardPopup.IsOpen = true;
				} else {
					_keyboardPopup.IsOpen = false;
				}

				var targetOpacity = e.Show ? 1.0 : .0;

				if (_keyboardPopup != null) {
					// animate keyboard opacity
					AnimatePopupOpacity(targetOpacity, e.Show);
				}
			}));
		}

		private void RecalcFontSize() {
			// if popup not initialized then return
			if (!(_keyboardPopup?.Child is FrameworkElement)) {
				return;	
			}

			// ActualWidth is 0 before the first layout pass, so the Width set by Update is used
			// instead.
			double width = _keyboardPopup.ActualWidth > 0 ? _keyboardPopup.ActualWidth : _keyboardPopup.Width;
			double height = _keyboardPopup.ActualHeight > 0 ? _keyboardPopup.ActualHeight : _keyboardPopup.Height;
			// The size is split into 13 columns and 5 rows; the smaller side of one cell sets the
			// fonts and margins.
			var cellSize = new Size(width / 13, height / 5);

			double cellDimension = Math.Min(cellSize.Width, cellSize.Height);

			var minLargeFontSize = cellDimension / 3;
			var minSmallFontSize = cellDimension / 4;

			_keyboardViewModel.FontSizeSmall = minSmallFontSize;
			_keyboardViewModel.FontSizeLarge = minLargeFontSize;

			// Example: a 650 by 250 popup gives 50 by 50 cells, fonts of about 16.7 and 12.5, and
			// a margin of floor(1.25) + 1 = 2 with 6 of horizontal padding; the margin stays
			// between 1 and 5.
			var margin = cellDimension / 40;
			margin = Math.Floor(margin) + 1;
			if (margin < 1) {
				margin = 1;
			}
			if (margin > 5) {
				margin = 5;
			}
			_keyboardViewModel.ButtonMargin = new Thickness(margin);
			_keyboardViewModel.ButtonPadding = new Thickness(margin * 3, 0, margin * 3, 0);
		}

		public void Unload() {
			// Subscriptions go first, so no new event reaches the popup while it is being closed.
			_showKeyboardEventDisp?.Dispose();
			_showKeyboardEventDisp = null;

			_resetKeyboardEventDisp?.Dispose();
			_resetKeyboardEventDisp = null;

			_keyboardDragActionDisp?.Dispose();
			_keyboardDragActionDisp = null;

			// close popup and break bindings, on the popup's own thread
			_keyboardPopup?.Dispatcher.Invoke(new Action(() => {
				if (_keyboardPopup == null) {
					return;
				}
				_keyboardPopup.StaysOpen = false;
				_keyboardPopup.IsOpen = false;
				// The popup is dropped but the view model is kept; the animation completion
				// handlers check the popup for null.
				_keyboardPopup = null;
			}));
		}

		public void Update(KeyboardSettingsContract settings) {
			// OneColor without a ColorOne value falls through to the last branch and gets the dark
			// theme.
			if (settings.ColorOne.HasValue && settings.Theme == Enums.KeyboardThemeType.OneColor) {
				_keyboardViewModel.Theme = new Model.Themes.OneColor.OneColorKeyboardTheme(
						settings.ColorOne.Value,
						settings.ColorContrast
					);
			} else if (settings.Theme == Enums.KeyboardThemeType.Light) {
				_keyboardViewModel.Theme = new Model.Themes.Light.LightKeyboardTheme();
			} else if (settings.Theme == Enums.KeyboardThemeType.MonteCarlo) {
				_keyboardViewModel.Theme = new Model.Themes.MonteCarlo.MonteCarloTheme();
			} else if (settings.Theme == Enums.KeyboardThemeType.BlackNWhite) {
				_keyboardViewModel.Theme = new Model.Themes.BlackNWhite.BlackNWhiteTheme();
			} else {
				_keyboardViewModel.Theme = new Model.Themes.Dark.DarkKeyboardTheme();
			}

			// update popup dimensions
			if (_keyboardPopup != null) {
				// Dimensions are written before RecalcFontSize, which falls back to them when the
				// popup has not been laid out yet.
				_keyboardPopup.Width = settings.Width;
				_keyboardPopup.Height = settings.Height;
				_keyboardPopup.PlacementRectangle = new Rect {
					X = settings.Left,
					Y = settings.Top,
					Width = settings.Width,
					Height = settings.Height
				};
			}

				
			// reset position animated if property set
			if (settings.ResetAlways) {
				ResetPositionAnimated();
			}

			RecalcFontSize();

			// set languages to model
			_keyboardViewModel.Languages = settings.Languages;
			_keyboardViewModel.AllowDrag = settings.AllowDrag;
		}


		/// <summary>
		/// Animates the keyboard popup back to center with ease
		/// </summary>
		private void ResetPositionAnimated() {
			
			if (_keyboardPopup == null) {
				return;
			}

			// Offsets under 5 on both axes are snapped to 0 without animation.
			if (Math.Abs(_keyboardPopup.HorizontalOffset) < 5 &&
				Math.Abs(_keyboardPopup.VerticalOffset) < 5
			) {
				_keyboardPopup.HorizontalOffset = 0;
				_keyboardPopup.VerticalOffset = 0;
				return;
			}

			// A running reset is stopped so that two storyboards never drive the offsets at once.
			_actualResetPositionStoryboard?.Stop();
			_actualResetPositionStoryboard = null;

			_actualResetPositionStoryboard = new Storyboard();

			var horAnim = new DoubleAnimation {
				Duration = TimeSpan.FromMilliseconds(ANIMATION_LEN),
				From = _keyboardPopup.HorizontalOffset,
				To = 0,
				EasingFunction = new QuadraticEase()
			};
			_actualResetPositionStoryboard.Children.Add(horAnim);
			Storyboard.SetTargetProperty(horAnim, new PropertyPath(Popup.HorizontalOffsetProperty));
			Storyboard.SetTarget(horAnim, _keyboardPopup);

			var verAnim = new DoubleAnimation {
				Duration = TimeSpan.FromMilliseconds(ANIMATION_LEN),
				From = _keyboardPopup.VerticalOffset,
				To = 0,
				EasingFunction = new QuadraticEase()
			};
			_actualResetPositionStoryboard.Children.Add(verAnim);
			Storyboard.SetTargetProperty(verAnim, new PropertyPath(Popup.VerticalOffsetProperty));
			Storyboard.SetTarget(verAnim, _keyboardPopup);

			_actualResetPositionStoryboard.Completed += (s, e) => {
				// Stopping a storyboard returns the property to its base value, so 0 is then
				// written directly to keep the popup centered.
				_actualResetPositionStoryboard.Stop();
				_actualResetPositionStoryboard = null;

				// Unload may have dropped the popup while the animation ran.
				if (_keyboardPopup != null) {
					_keyboardPopup.HorizontalOffset = 0;
					_keyboardPopup.VerticalOffset = 0;
				}
			};

			_actualResetPositionStoryboard.Begin();
		}

		private void AnimatePopupOpacity(double to, bool animateKeyboard) {
			_actualOpacityStoryboard?.Stop();
			_actualOpacityStoryboard = null;

			_actualOpacityStoryboard = new Storyboard();
			if (animateKeyboard) {
				// No From is set, so the fade starts from the current opacity and an interrupted
				// fade carries on smoothly.
				var opacityAnim = new DoubleAnimation {
					Duration = TimeSpan.FromMilliseconds(ANIMATION_LEN),
					To = to,
					EasingFunction = new QuadraticEase()
				};
				_actualOpacityStoryboard.Children.Add(opacityAnim);
				Storyboard.SetTargetProperty(opacityAnim, new PropertyPath(UIElement.OpacityProperty));
				Storyboard.SetTarget(opacityAnim, _keyboardPopup.Child);
			}

			// When animateKeyboard is false the storyboard has no children, and only this handler
			// changes the opacity.
			_actualOpacityStoryboard.Completed += (s, e) => {
				_actualOpacityStoryboard?.Stop();
				_actualOpacityStoryboard = null;

				if (_keyboardPopup != null) {
					// As with the reset, the final value is written after Stop so that it outlasts
					// the storyboard.
					_keyboardPopup.Child.Opacity = to;
				}
			};

			_actualOpacityStoryboard.Begin();
		}
	}
}
