/*
 * Holds a screen's name and the naming constants that ScreenTarget uses to build and split target
 * names of the form screen.target. IsDefault is an exact, case-sensitive match with "display1".
 */
namespace Lorvalor.Platform.Modules.Controllers.Modern.Types
{
    /// <summary>
    /// Captures valuable information for a users screen.
    /// </summary>
    internal class ScreenInfo
    {
        internal const string DISPLAY_IDENT_WORD = "display";
        public const string DEFAULT_DISPLAY = "display1";
        public const string TARGET_NAME_SEPARATOR = ".";
        internal const string DEFAULT_TARGET = "primary";

        public bool IsDefault => Name == DEFAULT_DISPLAY;
        public string Name { get; }

        public ScreenInfo(string screenName)
        {
            Name = screenName;
        }
    }
}
