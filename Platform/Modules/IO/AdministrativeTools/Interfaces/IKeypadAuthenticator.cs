using System;
namespace Lorvalor.Platform.Modules.IO.AdministrativeTools.Interfaces
{
    public interface IKeypadAuthenticator
    {
        /// <summary>
        /// Check if the given password is formatted correctly.
        /// </summary>
        bool CheckValid(string password);

        /// <summary>
        /// Check given <paramref name="password"/> against the current session.
        /// </summary>
        void Proceed(string password, Action callback);
    }
}
