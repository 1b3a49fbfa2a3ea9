/*
 * Byte-backed languages; Turkish is 0, so it is the type's default value.
 */
namespace Dorlevel.CRM.Entity.Enum
{
    public enum LanguageTypeEnum : byte
    {
        Turkish = 0,
        English = 1
    }
}
