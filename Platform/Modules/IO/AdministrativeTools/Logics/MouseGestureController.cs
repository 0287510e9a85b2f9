using System;
using System.ComponentModel;
using System.Drawing;
using Lorvalor.Platform.Configuration.Types.Log;
using Lorvalor.Platform.Modules.IO.AdministrativeTools.Interfaces;
using Lorvalor.Platform.Modules.Interfaces.Base.Interfaces;
namespace Lorvalor.Platform.Modules.IO.AdministrativeTools.Logics
{
    /// <summary>
    /// Tracks one gesture at a time, starting on left press and ending on left release, and raises
    /// AdministrativeGesture when it completes.
    /// </summary>
    internal class MouseGestureController
    {
        private readonly ILogger _logger;
        private MouseActivityHook _mouseActivityHook;
        /// <summary>
        /// Null whenever no left press is in progress, so moves and releases outside a press are
        /// ignored.
        /// </summary>
        private IMouseGesture _gesture;

        /// <summary>
        /// Raised when an administrative IO gesture (triangle) is completed.
        /// </summary>
        public event EventHandler AdministrativeGesture;

        public MouseGestureController(ILogger logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Starts processing IO operations for this instance.
        /// </summary>
        public void Start()
        {
            RegisterMouseHook();
        }

        /// <summary>
        /// Stops processing IO operations for this instance.
        /// </summary>
        public void Stop()
        {
            UnregisterMouseHook();
        }

        /// <summary>
        /// Completely unloads the controller.
        /// </summary>
        public void Unload()
        {
            UnregisterMouseHook();
            // Drops any gesture still in progress so a later release cannot complete it.
            _gesture = null;
        }

        /// <summary>
        /// Registers the hook that handles mouse events.
        /// </summary>
        private void RegisterMouseHook()
        {
            try
            {
                // If construction throws Win32Exception the field stays null and the controller
                // runs without a hook; the error is only logged.
                _mouseActivityHook = new MouseActivityHook
                {
                    OnMouseLeftDown = OnMouseDown,
                    OnMouseMove = OnMouseMove,
                    OnMouseLeftUp = OnMouseUp,
                };
            }
            catch (Win32Exception err)
            {
                _logger.LogClientMsg(this, LogCriteria.Type.Error, err);
            }
        }

        /// <summary>
        /// Raised when the mouse button is being pressed down.
        /// </summary>
        /// <param name="p">Point where the mouse pointer is located.</param>
        private void OnMouseDown(Point p)
        {
            // Each press starts a fresh gesture and discards any earlier unfinished one.
            _gesture = new TriangleGesture(p);
        }

        /// <summary>
        /// Raised when the mouse pointer has been moved.
        /// </summary>
        /// <param name="p">Point where the mouse pointer is located.</param>
        private void OnMouseMove(Point p)
        {
            _gesture?.Update(p);
        }

        /// <summary>
        /// Raised when the previously pressed mouse button has been released.
        /// </summary>
        /// <param name="p">Point where the mouse pointer is located.</param>
        private void OnMouseUp(Point p)
        {
            // Comparing with true treats a missing gesture the same as a failed one.
            if (_gesture?.End(p) == true)
            {
                OnAdministrativeGesture();
            }
            // Cleared even on failure so the next gesture starts only from a new press.
            _gesture = null;
        }

        private void UnregisterMouseHook()
        {
            try
            {
                if (_mouseActivityHook != null)
                {
                    _mouseActivityHook.Stop();
                    // Set to null only when Stop does not throw.
                    _mouseActivityHook = null;
                }
            }
            catch (Win32Exception err)
            {
                _logger.LogClientMsg(this, LogCriteria.Type.Error, err);
            }
        }

        protected virtual void OnAdministrativeGesture()
        {
            AdministrativeGesture?.Invoke(this, System.EventArgs.Empty);
        }
    }
}
