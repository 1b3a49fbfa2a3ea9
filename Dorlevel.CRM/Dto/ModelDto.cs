using System.Collections.Generic;
using System.Linq;

namespace Dorlevel.CRM.Dto
{
    /// <summary>
    /// Base of the objects that forms post: Validate fills Notifications with the messages for
    /// the user, and the object is valid while none of them is an error.
    /// </summary>
    public class ModelDto
    {
        public ModelDto()
        {
            Notifications = new List<DtoNotification>();
        }

        public List<DtoNotification> Notifications { get; set; }

        public virtual bool IsValid
        {
            get { return Notifications.All(n => n.Type != DtoNotificationType.Error); }
        }

        /// <summary>
        /// The key of the record the object edits.
        /// </summary>
        public virtual object PrimaryKey
        {
            get { return null; }
        }

        /// <summary>
        /// Checks the object's own properties against their validation attributes.
        /// </summary>
        public virtual bool Validate()
        {
            DtoValidator.Validate(this, this);
            return IsValid;
        }

        public void AddError(string message)
        {
            Notifications.Add(new DtoNotification { Message = message, Type = DtoNotificationType.Error });
        }

        /// <summary>
        /// Forgets the messages of an earlier validation.
        /// </summary>
        public void Clear()
        {
            Notifications.Clear();
        }
    }
}
