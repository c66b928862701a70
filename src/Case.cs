/*
 * Models one legal case as plain properties. It keeps scalar ID columns for the party, advocates,
 * opposing side, court and status, and navigation properties that hold the related Contact, Court,
 * Login and TypeMaster objects. It also holds the case's set of CaseHearing rows. Each ID and its
 * matching navigation are separate properties, so setting one does not update the other in the
 * code shown.
 */
using System;
using System.Collections.Generic;

namespace BraroRa.LDMS.Data
{
    public class Case
    {
        public Case()
        {
            // Starts as an empty set so hearings can be added without a null check, though a
            // caller can still replace it through the setter.
            this.CaseHearings = new HashSet<CaseHearing>();
        }

        public int CaseID { get; set; }
        public string CaseTitle { get; set; }
        public string CaseDescription { get; set; }
        public Nullable<int> PartyID { get; set; }
        public Nullable<int> AdvocateID { get; set; }
        public Nullable<int> OppositionPartyID { get; set; }
        public Nullable<int> OppositionAdvocateID { get; set; }
        public Nullable<int> CourtID { get; set; }
        public Nullable<int> StatusID { get; set; }
        public Nullable<int> CreatedBy { get; set; }
        public Nullable<System.DateTime> CreatedDate { get; set; }
    
        public virtual Contact ContactAdvocate { get; set; }
        public virtual Court Court { get; set; }
        public virtual Login Login { get; set; }
        public virtual Contact ContactOppAdvocate { get; set; }
        public virtual Contact ContactOppParty { get; set; }
        public virtual Contact ContactParty { get; set; }
        public virtual TypeMaster TypeMaster { get; set; }
        public virtual ICollection<CaseHearing> CaseHearings { get; set; }
    }
}
