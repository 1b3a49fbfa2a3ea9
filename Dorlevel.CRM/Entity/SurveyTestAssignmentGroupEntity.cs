using Dorlevel.Framework.Entity;

namespace Dorlevel.CRM.Entity
{
    /// <summary>
    /// A survey given to the customers of a call list.
    /// </summary>
    public class SurveyTestAssignmentGroupEntity : NEntity
    {
        public virtual int Code { get; set; }
        public virtual int? ContactListId { get; set; }

        public override string EID { get { return Code.ToString(); } }
    }
}
