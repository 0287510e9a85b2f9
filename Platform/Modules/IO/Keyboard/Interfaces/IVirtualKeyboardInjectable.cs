/*
 * Text-editing operations a virtual keyboard can push into a target.
 */
namespace Lorvalor.Platform.Modules.IO.Keyboard.Interfaces
{
    internal interface IVirtualKeyboardInjectable
    {
        void InsertText(string textToInsert);

        void DoBackspace();

        void DoEnter();

        void DoClear();
    }
}
