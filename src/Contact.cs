/*
 * Models a person record, such as a party or advocate, with name, address, phone, email, tag and
 * notes fields. It also holds collections of the cases and hearings that reference it. A Case can
 * point to a Contact in four roles and a CaseHearing in two, which gives four Case sets and two
 * CaseHearing sets.
 */
using System;
using System.Collections.Generic;

namespace BraroRa.LDMS.Data
{
    public class Contact
    {
        public Contact()
        {
            // Every collection starts empty, so none is null on a new Contact. Cases through
            // Cases3 are distinct sets, and nothing here says which one matches which Case role.
            this.Cases = new HashSet<Case>();
            this.Cases1 = new HashSet<Case>();
            this.Cases2 = new HashSet<Case>();
            this.Cases3 = new HashSet<Case>();
            this.CaseHearings = new HashSet<CaseHearing>();
            this.CaseHearings1 = new HashSet<CaseHearing>();
        }
    
        public int ContactID { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public int ContactTypeId { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public Nullable<int> StateID { get; set; }
        public string ZipCode { get; set; }
        public string PrimaryContact { get; set; }
        public string SecondaryContact { get; set; }
        public string Email { get; set; }
        public Nullable<int> OccuptionID { get; set; }
        public string Tag { get; set; }
        public string Notes { get; set; }
        public Nullable<bool> IsActive { get; set; }
        public Nullable<int> CreatedBy { get; set; }
        public Nullable<System.DateTime> CreatedDate { get; set; }
    
        public virtual ICollection<Case> Cases { get; set; }
        public virtual ICollection<Case> Cases1 { get; set; }
        public virtual ICollection<Case> Cases2 { get; set; }
        public virtual ICollection<Case> Cases3 { get; set; }
        public virtual ICollection<CaseHearing> CaseHearings { get; set; }
        public virtual ICollection<CaseHearing> CaseHearings1 { get; set; }
    }
}
