/*
 * Assertion condition kinds, numbered from zero: IS_TRUE 0 through IS_NOT_NULL 3.
 */
namespace Lorvalor.Platform.Modules.IO.AdministrativeTools.Properties
{
    public enum AssertionConditionType
    {
        IS_TRUE = 0,
        IS_FALSE,
        IS_NULL,
        IS_NOT_NULL,
    }
}
