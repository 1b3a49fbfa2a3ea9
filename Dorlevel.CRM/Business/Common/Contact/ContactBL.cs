/*
 * Loads, inserts and updates contacts by copying between ContactEntity and ContactDto through
 * GeneralMapper. Each call opens its own NPersister and disposes it before returning.
 */
using Dorlevel.CRM.Dto.Common.Contact;
using Dorlevel.CRM.Entity;
using Dorlevel.Framework.Persister;

namespace Dorlevel.CRM.Business.Common.Contact
{
    public static class ContactBL
    {
        public static ContactDto Get(int contactId)
        {
            using (var persister = new NPersister())
            {
                var contact = persister.Get<ContactEntity>(contactId);
                // Returns null when no contact has that id, rather than an empty dto.
                return contact == null ? null : (ContactDto)GeneralMapper.GetDto(contact, new ContactDto());
            }
        }

        /// <summary>
        /// Inserts the contact; the dto gets the new Code.
        /// </summary>
        public static void Save(ContactDto contact)
        {
            var entity = (ContactEntity)GeneralMapper.GetEntity(contact, new ContactEntity());
            using (var persister = new NPersister())
            {
                persister.Save(entity);
                persister.Commit();
            }
            // The Code is copied back after the commit, so the caller's dto carries the key of the
            // inserted row.
            contact.Code = entity.Code;
        }

        public static void Update(ContactDto contact)
        {
            using (var persister = new NPersister())
            {
                // The stored row is loaded first and only the properties it shares with the dto
                // are overwritten, so entity properties the dto lacks keep their stored values.
                var entity = persister.Get<ContactEntity>(contact.Code);
                GeneralMapper.GetEntity(contact, entity);
                persister.Update(entity);
                persister.Commit();
            }
        }
    }
}
