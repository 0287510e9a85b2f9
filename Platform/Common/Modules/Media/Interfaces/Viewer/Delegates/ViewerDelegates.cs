namespace Lorvalor.Platform.Modules.Media.Interfaces.Viewer.Delegates
{
    /// <summary>
    /// Tells whether the medium that is starting has sound.
    /// </summary>
    public delegate void SoundHandler(object sender, bool hasSound);

    /// <summary>
    /// Passes a message of a viewer on to the log.
    /// </summary>
    public delegate void MessageHandler(object sender, string message);
}
