/*
 * Holds string constants used as lookup keys and as the column names of a grid's DataTable.
 */
namespace BraroRa.LDMS.Data
{
    public class Constants
    {
        /// <summary>
        /// These values are const, so they are copied into calling code when it compiles, and
        /// changing one means rebuilding the callers too.
        /// </summary>
        public const string USERNAME = "username";
        public const string DISPLAYNAME = "displayname";
        public const string ACTIVE = "active";
        public const string NAME = "name";
        public const string CONTACT = "contact";
        public const string ADDRESS = "address";
        public const string CITY = "city";
        public const string ZIP = "zip";
        public const string EMAIL = "email";
        public const string PRIMARY = "primary";
        public const string SECONDARY = "secondary";
        public const string STATE = "state";

        public const string CASE = "case";
        public const string TAG = "tag";
        public const string REFDATE = "refdate";
        public const string TITLE = "title";
        public const string DESC = "desc";

        public const string COURT = "court";
        public const string OPPADVOCATE = "oppadvocate";
        public const string OPPPARTY = "oppparty";
        public const string PARTYADVOCATE = "partyadvocate";
        public const string PARTY = "party";

        public const string HEARINGDATE = "hearingdate";
        public const string NEXTHEARING = "nexthearing";
        // Grid Loading DataTable
        public const string COL_EDIT = "Edit";
        /// <summary>
        /// These column names equal the CaseHearing property names JudgeName, AdvocateID, CourtID,
        /// OppositionPartyID, StatusID and Notes, and LastName on Contact.
        /// </summary>
        public const string COL_JUDGENAME = "JudgeName";
        public const string COL_LASTNAME = "LastName";
        public const string COL_ADVOCATEID = "AdvocateID";
        /// <summary>
        /// This value carries a Col prefix, so it does not equal the CaseID property name.
        /// ColCaseHearingID below likewise differs from CaseHearingID.
        /// </summary>
        public const string COL_COLCASEID = "ColCaseID";
        public const string COL_COURTID = "CourtID";
        public const string COL_OPPOSITIONPARTYID = "OppositionPartyID";
        public const string COL_STATUSID = "StatusID";
        public const string COL_NOTES = "Notes";
        public const string COL_COLCASEHEARINGID = "ColCaseHearingID";

    }

}
