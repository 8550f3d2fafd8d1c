/*
 * Two object kinds for the examples; BaseClass is zero, the default.
 */
namespace RenleRa.Json.Examples
{
    public enum JNObjectType
    {
        BaseClass,
        SubClass
    }
}
