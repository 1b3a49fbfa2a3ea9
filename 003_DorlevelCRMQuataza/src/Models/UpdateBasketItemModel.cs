/*
 * Carries the editable fields of one basket line, located by product id and sequence: quantity,
 * second discount, due day or optional due date, YesNo flags, party number, production date and
 * description.
 */
using Dorlevel.CRM.Quataza.Entity.Enumeration;
using System;

namespace Dorlevel.CRM.Quataza.Models
{
    public class UpdateBasketItemModel
    {
        public int ProductId { get; set; }
        public int Sequence { get; set; }
        public double Quantity { get; set; }
        public double Discount2 { get; set; }
        public int DueDay { get; set; }
        public YesNo IsFixedTerm { get; set; }
        public DateTime? DueDate { get; set; }
        public YesNo IsColor { get; set; }
        public string PartyNo { get; set; }
        public DateTime? ProductionDate { get; set; }
        public string Description { get; set; }
    }
}
