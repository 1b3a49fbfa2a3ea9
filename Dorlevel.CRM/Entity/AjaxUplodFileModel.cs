namespace Dorlevel.CRM.Entity
{
    /// <summary>
    /// A file that the upload control has put in the upload folder; NFileUpload.GetFilePath gives its path.
    /// </summary>
    public class AjaxUplodFileModel
    {
        public virtual string FileName { get; set; }
    }
}
