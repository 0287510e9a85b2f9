/*
 * Provides the default English key assignments and labels, plus a factory that picks the
 * layout-specific subclass and caches it. Subclasses override the label properties and only the
 * key properties that differ, so any key they leave alone comes from here. Each key property is
 * initialised once per instance through KeyAssignment, whose constructor fills in missing shifted
 * and caps lock characters.
 */
using Lorvalor.Platform.Modules.IO.Keyboard.Enums;
using DraraVex.WindowsInput.Native;

namespace Lorvalor.Platform.Modules.IO.Keyboard.Model.KeyAssignmentSets
{
    public class KeyAssignmentSet
    {
        /// <summary>
        /// Holds only the most recently returned set, and switching layouts replaces it.
        /// Alternating between two layouts therefore builds a new instance on every switch.
        /// </summary>
        private static KeyAssignmentSet _keyAssignmentSet;

        /// <summary>
        /// The factory's cache check reads this value, so every subclass must return the layout it
        /// is created for.
        /// </summary>
        public virtual KeyboardLayoutType KeyboardLayout { get { return KeyboardLayoutType.English; } }
        public virtual string ButtonClearText { get { return "Clear"; } }
        public virtual string ButtonSwitchLanguageText { get { return "EN"; } }

        /// <summary>
        /// Returns the cached set when its KeyboardLayout equals the request; otherwise it builds a
        /// new set and caches it. A layout without its own case falls back to this base class,
        /// whose KeyboardLayout is English. Such a request therefore never matches the cache and
        /// creates a fresh instance each time, while a following request for English reuses that
        /// instance.
        /// </summary>
        public static KeyAssignmentSet GetKeyAsignmentSet(KeyboardLayoutType keyboardLayout)
        {
            if (_keyAssignmentSet != null && _keyAssignmentSet.KeyboardLayout == keyboardLayout)
            {
                return _keyAssignmentSet;
            }

            switch (keyboardLayout)
            {
                case KeyboardLayoutType.Czech:
                    _keyAssignmentSet = new CzechKeyAssignmentSet();
                    break;
                case KeyboardLayoutType.Slovak:
                    _keyAssignmentSet = new SlovakKeyAsignmentSet();
                    break;
                case KeyboardLayoutType.GermanAustrian:
                    _keyAssignmentSet = new GermanKeyAssignmentSet();
                    break;
                // Covers English and every layout type that has no subclass of its own.
                default:
                    _keyAssignmentSet = new KeyAssignmentSet();
                    break;
            }

            return _keyAssignmentSet;
        }

        /// <summary>
        /// Digit and symbol keys pass true so that both characters are shown. With capsLock 0, caps
        /// lock types the unshifted character unless that character counts as lower case.
        /// </summary>
        public virtual KeyAssignment VkOem3     { get; } = new KeyAssignment(EKey.Grave,        EKey.Tilde,         0, true);
        public virtual KeyAssignment Vk1        { get; } = new KeyAssignment(EKey.K1,           EKey.Exclamation,   0, true);
        public virtual KeyAssignment Vk2        { get; } = new KeyAssignment(EKey.K2,           EKey.At,            0, true);
        public virtual KeyAssignment Vk3        { get; } = new KeyAssignment(EKey.K3,           EKey.Hashtag,       0, true);
        public virtual KeyAssignment Vk4        { get; } = new KeyAssignment(EKey.K4,           EKey.Dollar,        0, true);
        public virtual KeyAssignment Vk5        { get; } = new KeyAssignment(EKey.K5,           EKey.Percent,       0, true);
        public virtual KeyAssignment Vk6        { get; } = new KeyAssignment(EKey.K6,           EKey.Caret,         0, true);
        public virtual KeyAssignment Vk7        { get; } = new KeyAssignment(EKey.K7,           EKey.Ampersand,     0, true);
        public virtual KeyAssignment Vk8        { get; } = new KeyAssignment(EKey.K8,           EKey.Asterisk,      0, true);
        public virtual KeyAssignment Vk9        { get; } = new KeyAssignment(EKey.K9,           EKey.ParenLeft,     0, true);
        public virtual KeyAssignment Vk0        { get; } = new KeyAssignment(EKey.K0,           EKey.ParenRight,    0, true);
        /// <summary>
        /// Letter keys leave stick false and capsLock 0, so caps lock types the shifted capital: q
        /// is lower case, which gives Q, the same as shift.
        /// </summary>
        public virtual KeyAssignment VkQ        { get; } = new KeyAssignment(EKey.q,            EKey.Q);
        public virtual KeyAssignment VkW        { get; } = new KeyAssignment(EKey.w,            EKey.W);
        public virtual KeyAssignment VkE        { get; } = new KeyAssignment(EKey.e,            EKey.E);
        public virtual KeyAssignment VkR        { get; } = new KeyAssignment(EKey.r,            EKey.R);
        public virtual KeyAssignment VkT        { get; } = new KeyAssignment(EKey.t,            EKey.T);
        public virtual KeyAssignment VkY        { get; } = new KeyAssignment(EKey.y,            EKey.Y);
        public virtual KeyAssignment VkU        { get; } = new KeyAssignment(EKey.u,            EKey.U);
        public virtual KeyAssignment VkI        { get; } = new KeyAssignment(EKey.i,            EKey.I);
        public virtual KeyAssignment VkO        { get; } = new KeyAssignment(EKey.o,            EKey.O);
        public virtual KeyAssignment VkP        { get; } = new KeyAssignment(EKey.p,            EKey.P);
        public virtual KeyAssignment VkA        { get; } = new KeyAssignment(EKey.a,            EKey.A);
        public virtual KeyAssignment VkS        { get; } = new KeyAssignment(EKey.s,            EKey.S);
        public virtual KeyAssignment VkD        { get; } = new KeyAssignment(EKey.d,            EKey.D);
        public virtual KeyAssignment VkF        { get; } = new KeyAssignment(EKey.f,            EKey.F);
        public virtual KeyAssignment VkG        { get; } = new KeyAssignment(EKey.g,            EKey.G);
        public virtual KeyAssignment VkH        { get; } = new KeyAssignment(EKey.h,            EKey.H);
        public virtual KeyAssignment VkJ        { get; } = new KeyAssignment(EKey.j,            EKey.J);
        public virtual KeyAssignment VkK        { get; } = new KeyAssignment(EKey.k,            EKey.K);
        public virtual KeyAssignment VkL        { get; } = new KeyAssignment(EKey.l,            EKey.L);
        public virtual KeyAssignment VkZ        { get; } = new KeyAssignment(EKey.z,            EKey.Z);
        public virtual KeyAssignment VkX        { get; } = new KeyAssignment(EKey.x,            EKey.X);
        public virtual KeyAssignment VkC        { get; } = new KeyAssignment(EKey.c,            EKey.C);
        public virtual KeyAssignment VkV        { get; } = new KeyAssignment(EKey.v,            EKey.V);
        public virtual KeyAssignment VkB        { get; } = new KeyAssignment(EKey.b,            EKey.B);
        public virtual KeyAssignment VkN        { get; } = new KeyAssignment(EKey.n,            EKey.N);
        public virtual KeyAssignment VkM        { get; } = new KeyAssignment(EKey.m,            EKey.M);
        /// <summary>
        /// Both characters are At, so shift changes nothing on this key.
        /// </summary>
        public virtual KeyAssignment VkAt       { get; } = new KeyAssignment(EKey.At,           EKey.At);
        /// <summary>
        /// This uses the EKey overload that takes no caps lock argument, so caps lock is left to
        /// the fallback.
        /// </summary>
        public virtual KeyAssignment VkExtra0   { get; } = new KeyAssignment(EKey.Quote,        EKey.Apostrophe,    true);
        /// <summary>
        /// Only one character is given, so shift falls back to it. Caps lock yields it too, because
        /// the fallback picks either this character or its shifted copy, which is the same value.
        /// </summary>
        public virtual KeyAssignment VkExtra1   { get; } = new KeyAssignment(EKey.At);
        public virtual KeyAssignment VkExtra2   { get; } = new KeyAssignment(EKey.Hyphen,       EKey.Underscore,    true);
        public virtual KeyAssignment VkExtra3   { get; } = new KeyAssignment(EKey.Colon,        EKey.Semicolon,     true);
    }
}
