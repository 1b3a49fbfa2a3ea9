/*
 * Carries the sign-in form's values: user name, password as typed, the remember-me flag and the
 * chosen language.
 */
using Dorlevel.CRM.Entity.Enum;

namespace Dorlevel.CRM.Main.Models
{
    /// <summary>
    /// The sign-in form.
    /// </summary>
    public class LogonModel
    {
        public string UserName { get; set; }
        public string Password { get; set; }
        public bool RememberMe { get; set; }
        public LanguageTypeEnum CurrentLanguage { get; set; }
    }
}
