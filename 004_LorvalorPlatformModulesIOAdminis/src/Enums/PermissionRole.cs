namespace Lorvalor.Platform.Modules.IO.AdministrativeTools.Enums
{
    #region Using Directives

    #endregion

    public enum PermissionRole
    {
        /// <summary>
        /// Members are numbered implicitly from 0 in declaration order.
        /// </summary>
        Admin,
        Mod,
        Status,
    }
}
