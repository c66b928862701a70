/*
 * Records one hearing of a case: judge, status, hearing date, next hearing date, notes and
 * creator, with nullable ID columns and navigation properties back to the Case and to two Contact
 * records.
 */
using System;

namespace BraroRa.LDMS.Data
{
    public class CaseHearing
    {
        public int CaseHearingID { get; set; }
        /// <summary>
        /// This is nullable, so a hearing can exist without a CaseID, and code that reaches through
        /// Case must allow for null.
        /// </summary>
        public Nullable<int> CaseID { get; set; }
        public string JudgeName { get; set; }
        public Nullable<int> StatusID { get; set; }
        public Nullable<System.DateTime> HearingDate { get; set; }
        public Nullable<int> AdvocateID { get; set; }
        public Nullable<int> OppositionPartyID { get; set; }
        public Nullable<int> CourtID { get; set; }
        public Nullable<System.DateTime> NextHearingDate { get; set; }
        public string Notes { get; set; }
        public Nullable<int> CreatedBy { get; set; }
        public Nullable<System.DateTime> CreatedDate { get; set; }
    
        public virtual Case Case { get; set; }
        public virtual Contact AdvocateContact { get; set; }
        public virtual Contact OppositionContact { get; set; }
    }
}
