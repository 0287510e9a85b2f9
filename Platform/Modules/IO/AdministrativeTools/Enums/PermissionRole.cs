/*
 * Permission roles numbered implicitly from zero: Admin 0, Mod 1, Status 2.
 */
namespace Lorvalor.Platform.Modules.IO.AdministrativeTools.Enums
{
    public enum PermissionRole
    {
        Admin,
        Mod,
        Status,
    }
}
