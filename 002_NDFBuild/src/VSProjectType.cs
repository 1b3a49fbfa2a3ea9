/*
 * Keeps Visual Studio project-type GUID strings as named constants.
 */
namespace NDF.Build
{
    public sealed class VSProjectType
    {
        public const string WEB_APPLICATION = "{349C5851-65DF-11DA-9384-00065B846F21}";
        public const string CLASS_LIBRARY = "";
        public const string WINDOWS_C_APPLICATION = "";
    }
}
