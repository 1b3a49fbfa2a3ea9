using System.Collections.Generic;

namespace Dorlevel.CRM.Web.Models
{
    public enum ButtonViewTypeEnum
    {
        Icon,
        Text,
        IconWithText
    }

    /// <summary>
    /// A toolbar button of a page: its caption (ActionName), look and the script it runs.
    /// </summary>
    public class ButtonView
    {
        public string ActionName { get; set; }
        public List<string> ButtonClassList { get; set; }
        public string AccessKey { get; set; }
        public ButtonViewTypeEnum ButtonType { get; set; }
        public string ImageClassName { get; set; }
        public bool IsVisible { get; set; }
        public string OnClientClick { get; set; }
        public string ToolTipText { get; set; }
    }
}
