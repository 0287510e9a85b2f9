/*
 * Creates and tracks the windows that show content for screen targets. Each screen gets one
 * WinForms DisplayMainForm, keyed by screen name, and each target gets a WPF TargetWindow made a
 * native child of that form and keyed by the target's SystemTargetName. CreateWindowForTarget must
 * run first; the move, size, content and start/stop calls throw or return false for targets
 * without a window. A user's first close of a form is cancelled and reported as UserWindowClosed
 * instead, and a form that does close also raises that event from its closed handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Lorvalor.Platform.Common.Attributes;
using Lorvalor.Platform.Common.Attributes.Enums;
using Lorvalor.Platform.Common.Interfaces;
using Lorvalor.Platform.Modules.Controllers.Modern.Types;
using Lorvalor.Platform.Modules.Controllers.Modern.View;
using Lorvalor.Platform.Modules.Events;
using Lorvalor.Platform.Modules.Events.Events;
using Lorvalor.Platform.Modules.Interfaces.Base.Interfaces;
using Lorvalor.Platform.Sandwich.Utils;
using Lorvalor.Platform.Sandwich.Utils.ZOrderManager;


namespace Lorvalor.Platform.Modules.Controllers.Modern
{
    using System.Windows.Forms;
    using CloseReason = System.Windows.Forms.CloseReason;
    using Control = System.Windows.Controls.Control;
    using EventArgs = System.EventArgs;
    using Point = System.Windows.Point;

    internal class WindowsController : IDisposable
    {
        /// <summary>
        /// Raised when the user tries to close a top-level form, and again when a form whose closed
        /// handler is still hooked actually closes.
        /// </summary>
        public event EventHandler UserWindowClosed;
        private readonly ILogger _logger;
        /// <summary>
        /// Target windows keyed by SystemTargetName. The dictionary also serves as its own lock.
        /// </summary>
        private readonly Dictionary<string, Window> _targetWindows = new Dictionary<string, Window>();
        /// <summary>
        /// Top-level forms keyed by screen name, one per screen. This dictionary is also its own
        /// lock.
        /// </summary>
        private readonly Dictionary<string, Form> _topLevelForms = new Dictionary<string, Form>();

        public Window MainWindow
        {
            get
            {
                lock (_targetWindows)
                {
                    // Gives the first entry in enumeration order, or null when there are none.
                    // Dictionary does not define which entry comes first once entries have been
                    // removed.
                    return _targetWindows.FirstOrDefault().Value;
                }
            }
        }

        public WindowsController(ILogger logger)
        {
            _logger = logger;
        }

        public void Dispose()
        {
        }

        public void CloseAllTargetWindows()
        {
            lock (_targetWindows)
            {
                _logger.Debug(this, "Closing all target windows '" +
                    string.Join("', '", _targetWindows.Select(kvp => kvp.Key)) + "'.");

                // The dictionary is cleared only after the loop, because removing entries while
                // enumerating it would throw.
                foreach (var window in _targetWindows)
                {
                    window.Value.Close();
                }

                _targetWindows.Clear();
            }
        }

        public void CloseAllTopLevelWindows()
        {
            lock (_topLevelForms)
            {
                _logger.Debug(this, "Closing all top level windows '" +
                    string.Join("', '", _topLevelForms.Select(kvp => kvp.Key)) + "'.");
                // Only the closing handler is removed, so TopLevelFormOnFormClosing cannot cancel
                // these closes. The closed handler stays hooked, so each form still raises
                // UserWindowClosed once it has closed.
                foreach (var window in _topLevelForms)
                {
                    window.Value.FormClosing -= TopLevelFormOnFormClosing;
                    window.Value.Close();
                }
                _topLevelForms.Clear();
            }
        }

        public void MoveTarget(ScreenTarget newTarget, Point? location, System.Windows.Size? size)
        {
            // The lookup comes first, so an unregistered target throws even when there is nothing
            // to move or resize.
            var window = LookupTargetWindow(newTarget);
            if (window == null)
            {
                throw new System.ArgumentException("Target not registered");
            }

            if (location == null && size == null)
            {
                return;
            }

            // Position and size are applied to the native handle, not to the WPF Left, Top, Width
            // or Height properties.
            var windowHelper = new WindowHelper(window);

            if (location != null)
            {
                _logger?.Debug(this, $"Moving target '{newTarget}' to [{location.Value.X};{location.Value.Y}]");
                windowHelper.HandleHelper.Move(location.Value);
            }

            if (size != null)
            {
                _logger?.Debug(this, $"Resizing target '{newTarget}' to {size.Value.Width}x{size.Value.Height}");
                windowHelper.HandleHelper.Resize(size.Value);
            }
        }

        public System.Windows.Size GetWindowSize(ScreenTarget target)
        {
            var window = LookupTargetWindow(target);
            if (window == null)
            {
                throw new System.ArgumentException("Target not registered");
            }
            // Reads the WPF Width and Height properties, which OnTopLevelFormSizeChange sets from
            // the parent form each time that form is resized.
            return new System.Windows.Size(window.Width, window.Height);
        }

        public void SetWindowContent(ScreenTarget target, UIElement contentDisplay)
        {
            var window = LookupTargetWindow(target);
            if (window == null)
            {
                throw new ArgumentException("Target not registered");
            }
            // The new content keeps its own size until the parent form next resizes. At that point
            // OnTopLevelFormSizeChange stretches it to the window.
            window.Content = contentDisplay;
        }

        /// <summary>
        /// Returns false for a target without a window or without a handle wrapper. Otherwise it
        /// shows the window and raises it to the front through ZOrderManager.
        /// </summary>
        internal bool StartTargetWindow(ScreenTarget target)
        {
            var window = LookupTargetWindow(target);
            if (window == null)
            {
                return false;
            }

            // No EnsureHandle here. HandleHelper is null only when reading the handle threw.
            var windowHelper = new WindowHelper(window);
            if (windowHelper.HandleHelper == null)
            {
                return false;
            }

            window.Visibility = Visibility.Visible;
            ZOrderManager.Instance.BringToFront(windowHelper.HandleHelper.Handle);

            return true;
        }

        /// <summary>
        /// Mirror of StartTargetWindow: it collapses the window and sends its handle to the bottom
        /// of the z-order.
        /// </summary>
        internal bool StopTargetWindow(ScreenTarget target)
        {
            var window = LookupTargetWindow(target);
            if (window == null)
            {
                return false;
            }

            var windowHelper = new WindowHelper(window);
            if (windowHelper.HandleHelper == null)
            {
                return false;
            }

            window.Visibility = Visibility.Collapsed;
            ZOrderManager.Instance.BringToBottom(windowHelper.HandleHelper.Handle);

            return true;
        }

        [ThreadSafety(SafetyKind.Synchronized)]
        internal void CloseTargetWindow(ScreenTarget target)
        {
            _logger?.Debug(this, $"Closing target window for '{target}'");

            var window = LookupTargetWindow(target);
            // The entry is removed even when no window was found. The close runs outside the lock,
            // so the window's Closed handlers run without holding it.
            lock (_targetWindows)
                _targetWindows.Remove(target.SystemTargetName);

            System.Console.WriteLine($"----------- Closing window: {window?.GetHashCode().ToString() ?? "(null)"} -----------");
            window?.Close();
        }

        [ThreadSafety(SafetyKind.Synchronized)]
        internal void CloseEmptyTopLevelForms(ScreenTargetSet newTargets)
        {
            // The form lock is taken before the window lock. This is the only place where both are
            // held at once.
            lock (_topLevelForms)
            {
                lock (_targetWindows)
                {
                    // ToArray lets forms be removed from the dictionary inside the loop.
                    foreach (var screenForm in _topLevelForms.ToArray())
                    {
                        var screenName = screenForm.Key;
                        var topLevel = screenForm.Value;
                        // A form stays open while any new target is on its screen. With forms for
                        // display1 and display2 and new targets only on display1, the display2
                        // form is closed.
                        if (!newTargets.All(t => t.Screen.Name != screenName)) continue;

                        _logger.Debug(this, $"Closing top level window '{topLevel.Text}'.");
                        // Removing both handlers lets Close proceed without the user-close
                        // cancellation and without raising UserWindowClosed, which would end the
                        // application.
                        topLevel.FormClosing -= TopLevelFormOnFormClosing;
                        topLevel.FormClosed -= TopLevelWindowOnClosed;
                        topLevel.Close();
                        _topLevelForms.Remove(screenName);
                    }
                }
            }
        }

        internal void CreateWindowForTarget(ScreenTarget target)
        {
            var window = LookupTargetWindow(target);
            // A target that already has a window is left as it is.
            if (window != null)
            {
                return;
            }

            var systemTargetName = target?.SystemTargetName ?? "blank_screen";

            // The window is registered before the form step. It therefore stays in the dictionary
            // even when that step throws.
            lock (_targetWindows)
            {
                window = new TargetWindow();
                _targetWindows.Add(systemTargetName, window);
            }

            // The first target on a screen creates and shows that screen's form, and later targets
            // reuse it.
            var topLevelForm = GetTopLevelFormForScreen(target?.Screen);
            if (topLevelForm == null)
            {
                throw new System.Exception("What a fail.");
            }

            // The title is the system name, such as "display1.logo".
            window.Title = systemTargetName;
            CreateNewSandwichedWindow(window, topLevelForm);
        }

        private static string CreateWindowTitle([CanBeNull] ScreenInfo info)
        {
            // Returns the base title when the screen or its name is null, and otherwise appends
            // the screen name in parentheses.
            return info?.Name == null ? "Ki-Wi Platform" : $"Ki-Wi Platform ({info.Name})";
        }

        private static void CreateNewSandwichedWindow(Window window, Form topLevelForm)
        {
            // EnsureHandle is used because the native window must exist before it can be parented
            // to the form.
            var windowHelper = new WindowHelper(window, true);

            var handle = windowHelper.HandleHelper?.Handle ?? IntPtr.Zero;

            if (windowHelper.HandleHelper == null || handle == System.IntPtr.Zero)
            {
                return;
            }

            // The WPF window's handle is registered with ZOrderManager under the form's handle and
            // then made a child of that form.
            ZOrderManager.Instance.RegisterChild(handle, topLevelForm.Handle);
            SandwichCreator.MakeChild(handle, topLevelForm.Handle, false);

            window.WindowStartupLocation = System.Windows.WindowStartupLocation.Manual;
            // Placement is manual, and the window does not take focus when it is shown.
            window.ShowActivated = false;

            // The handler captures the window; it is unhooked when the window closes, so the form
            // does not keep closed windows referenced.
            EventHandler onSizeChanged = (sender, args) => OnTopLevelFormSizeChange(sender, window);
            topLevelForm.SizeChanged += onSizeChanged;
            window.Closed += (sender, args) => topLevelForm.SizeChanged -= onSizeChanged;

            // Places the window at the form's origin, sized to the form's outer Width and Height.
            windowHelper.HandleHelper.Move(new System.Windows.Int32Rect(0, 0, topLevelForm.Width, topLevelForm.Height));
        }

        /// <summary>
        /// Copies the form's outer size to the window. When the content is a FrameworkElement it
        /// gets the same size, and other content keeps its own.
        /// </summary>
        private static void OnTopLevelFormSizeChange(object sender, ContentControl window)
        {
            if (!(sender is Form form))
            {
                return;
            }

            window.Width = form.Width;
            window.Height = form.Height;

            if (!(window.Content is FrameworkElement content))
            {
                return;
            }

            content.Width = window.Width;
            content.Height = window.Height;
        }

        private Window LookupTargetWindow(ScreenTarget target)
        {
            // Returns null for a null target or for a SystemTargetName with no window.
            if (target == null)
            {
                return null;
            }

            lock (_targetWindows)
            {
                return !_targetWindows.ContainsKey(target.SystemTargetName) ? null : _targetWindows[target.SystemTargetName];
            }
        }

        /// <summary>
        /// Returns the screen's existing form, or creates one. A new form is added under the lock
        /// but configured and shown outside it.
        /// </summary>
        private Form GetTopLevelFormForScreen(ScreenInfo screen)
        {
            var screenName = screen.Name;
            Form topLevel;
            lock (_topLevelForms)
            {
                if (_topLevelForms.ContainsKey(screenName))
                {
                    return _topLevelForms[screenName];
                }
                topLevel = new DisplayMainForm();
                _topLevelForms.Add(screenName, topLevel);
            }

            var windowSize = ScreenHelper.GetWindowSize(screen);
            var windowPos = ScreenHelper.GetWindowPosition(screen);

            // Both fullscreen and borderless screens get no border. DisplayMainForm treats that
            // style as the sign to skip saving and restoring its placement.
            topLevel.FormBorderStyle = ScreenHelper.IsFullscreen(screen) || ScreenHelper.IsBorderless(screen)
                ? FormBorderStyle.None
                : topLevel.FormBorderStyle;
            topLevel.Left = windowPos.X;
            topLevel.Top = windowPos.Y;
            topLevel.Height = windowSize.Height;
            topLevel.Width = windowSize.Width;
            // Manual start position makes the form keep the Left and Top set above when it is
            // shown.
            topLevel.StartPosition = FormStartPosition.Manual;
            topLevel.Text = CreateWindowTitle(screen);
            topLevel.TopMost = ScreenHelper.IsAlwaysOnTop(screen);
            topLevel.FormClosing += TopLevelFormOnFormClosing;
            topLevel.FormClosed += TopLevelWindowOnClosed;
            topLevel.Show();

            return topLevel;
        }

        private void TopLevelFormOnFormClosing(object sender, FormClosingEventArgs formClosingEventArgs)
        {
            ((Form)sender).FormClosing -= TopLevelFormOnFormClosing;
            _logger?.Debug(this, $"Top level window '{((Form)sender).Text}' reason {formClosingEventArgs.CloseReason}");
            // Other close reasons are not cancelled. The form closes, and TopLevelWindowOnClosed
            // raises the event.
            if (formClosingEventArgs.CloseReason != CloseReason.UserClosing)
            {
                return;
            }
            // tell MainWindow to exit here when top level is closed.
            formClosingEventArgs.Cancel = true;
            OnUserWindowClosed();
        }

        private void TopLevelWindowOnClosed(object sender, System.EventArgs eventArgs)
        {
            ((Form)sender).FormClosed -= TopLevelWindowOnClosed;
            _logger?.Debug(this, "Top level window '" + ((Form)sender).Text + "' closed.");
            OnUserWindowClosed();
        }

        protected virtual void OnUserWindowClosed()
        {
            // Raises the event with empty args, and does nothing when there are no subscribers.
            UserWindowClosed?.Invoke(this, System.EventArgs.Empty);
        }
    }
}
