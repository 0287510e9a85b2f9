// Stand-in for the kiosk's OS keystroke injection library: it sends keystrokes to the focused
// window through user32 SendInput, on Windows only, and does nothing else.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Lorvalor.Platform.LorvalorKiosk.WindowsInput.Native;

namespace Lorvalor.Platform.LorvalorKiosk.WindowsInput
{
    /// <summary>
    /// Sends keystrokes and text to the focused window.
    /// </summary>
    public class KeyboardSimulator
    {
        private const uint INPUT_KEYBOARD = 1;
        private const uint KEYEVENTF_KEYUP = 0x0002;
        private const uint KEYEVENTF_UNICODE = 0x0004;

        /// <summary>
        /// Types the text as Unicode characters.
        /// </summary>
        public void TextEntry(string text)
        {
            var inputs = new List<Input>();
            foreach (var c in text)
            {
                inputs.Add(Key(0, c, KEYEVENTF_UNICODE));
                inputs.Add(Key(0, c, KEYEVENTF_UNICODE | KEYEVENTF_KEYUP));
            }
            Send(inputs);
        }

        /// <summary>
        /// Presses and releases the key.
        /// </summary>
        public void KeyPress(VirtualKeyCode key)
        {
            Send(new List<Input> { Key((ushort)key, 0, 0), Key((ushort)key, 0, KEYEVENTF_KEYUP) });
        }

        /// <summary>
        /// Presses the key while the modifier is held, for example Ctrl+A.
        /// </summary>
        public void ModifiedKeyStroke(VirtualKeyCode modifier, VirtualKeyCode key)
        {
            Send(new List<Input>
            {
                Key((ushort)modifier, 0, 0),
                Key((ushort)key, 0, 0),
                Key((ushort)key, 0, KEYEVENTF_KEYUP),
                Key((ushort)modifier, 0, KEYEVENTF_KEYUP)
            });
        }

        private static Input Key(ushort virtualKey, ushort scan, uint flags)
        {
            var input = new Input { Type = INPUT_KEYBOARD };
            input.Union.Keyboard = new KeyboardInput { VirtualKey = virtualKey, Scan = scan, Flags = flags };
            return input;
        }

        private static void Send(List<Input> inputs)
        {
            SendInput((uint)inputs.Count, inputs.ToArray(), Marshal.SizeOf(typeof(Input)));
        }

        [DllImport("user32.dll", SetLastError = true)]
        private static extern uint SendInput(uint count, Input[] inputs, int size);

        [StructLayout(LayoutKind.Sequential)]
        private struct Input
        {
            public uint Type;
            public InputUnion Union;
        }

        /// <summary>
        /// The union of the Win32 INPUT structure; the mouse member makes it as large as Windows
        /// expects.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        private struct InputUnion
        {
            [FieldOffset(0)]
            public MouseInput Mouse;

            [FieldOffset(0)]
            public KeyboardInput Keyboard;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct MouseInput
        {
            public int X;
            public int Y;
            public uint MouseData;
            public uint Flags;
            public uint Time;
            public IntPtr ExtraInfo;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct KeyboardInput
        {
            public ushort VirtualKey;
            public ushort Scan;
            public uint Flags;
            public uint Time;
            public IntPtr ExtraInfo;
        }
    }
}
