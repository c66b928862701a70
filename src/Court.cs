/*
 * Models a court with its name, location and the set of cases that reference it. Its scalar fields
 * are non-nullable, so an unset StateID or CreatedBy reads as 0 and an unset CreatedDate as
 * DateTime.MinValue.
 */
using System;
using System.Collections.Generic;

namespace BraroRa.LDMS.Data
{
    public class Court
    {
        public Court()
        {
            this.Cases = new HashSet<Case>();
        }
    
        public int CourtID { get; set; }
        public string CourtName { get; set; }
        public string City { get; set; }
        public int StateID { get; set; }
        public string ZipCode { get; set; }
        public bool IsActive { get; set; }
        public int CreatedBy { get; set; }
        public System.DateTime CreatedDate { get; set; }
    
        public virtual ICollection<Case> Cases { get; set; }
    }
}
