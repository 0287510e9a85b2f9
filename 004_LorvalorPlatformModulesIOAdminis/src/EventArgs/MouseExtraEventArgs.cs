using System;
using System.Windows.Forms;
namespace Lorvalor.Platform.Modules.IO.AdministrativeTools.EventArgs
{
    #region Using Directives

    #endregion

    /// <summary>
    /// Handler for MouseExtraEventArgs, following the standard sender and arguments pattern.
    /// </summary>
    public delegate void MouseExtraEventHandler(object sender, MouseExtraEventArgs e);
}
