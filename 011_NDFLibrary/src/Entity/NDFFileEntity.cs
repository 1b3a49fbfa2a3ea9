/*
 * Plain data for one stored file: raw Content bytes, its FileType and TypeList, the owning
 * ProjectId, and nullable insert and update dates. EID is Id as text, which is "0" before saving.
 */
using System;
using Dorlevel.Framework.Entity;


namespace NDF.Library.Entity
{
    public class NDFFileEntity : NEntity
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public byte[] Content { get; set; }
        public string[] TypeList { get; set; }
        public NDFFileType FileType { get; set; }
        public int ProjectId { get; set; }
        public DateTime? InsertDate { get; set; }
        public DateTime? UpdateDate { get; set; }

        public override string EID
        {
            get { return Id.ToString(); }
        }
    }
}
