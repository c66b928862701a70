using System;
using System.Collections.Generic;
using System.Linq;
using BraroRa.LDMS.Data;
using System.Data;
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore;


namespace BraroRa.LDMS.Data
{
    /// <summary>
    /// Access to all database enetities is done through this class.
    /// </summary>
    public class LDMSRepository
    {
        /// <summary>
        /// Adding new user in the database
        /// </summary>
        /// <param name="login">Login instance for inserting into the database.</param>
        /// <returns></returns>
        public int AddUser(Login login)
        {
            // Upsert: a positive LoginID marks the row Modified so every column is written; zero
            // or a negative ID inserts it. Returns the number of rows SaveChanges wrote.
            using (var db = new LDMSEntities())
            {
                db.Entry(login).State = login.LoginID > 0 ? EntityState.Modified : EntityState.Added;
                return db.SaveChanges();
            }
        }

        /// <summary>
        /// Add new court in the database
        /// </summary>
        /// <param name="court">Court instance for inserting into the database.</param>
        /// <returns></returns>
        public int AddCourt(Court court)
        {
            // Same upsert rule as AddUser: CourtID above zero updates every column, otherwise the
            // court is inserted.
            using (var db = new LDMSEntities())
            {
                db.Entry(court).State = court.CourtID > 0 ? EntityState.Modified : EntityState.Added;
                return db.SaveChanges();
            }
        }

        /// <summary>
        /// Add new contact in the database.
        /// </summary>
        /// <param name="contact">Contact instance for inserting into the database.</param>
        /// <returns></returns>
        public int AddContact(Contact contact)
        {
            // Same upsert rule: ContactID above zero updates, zero or less inserts.
            using (var db = new LDMSEntities())
            {
                db.Entry(contact).State = contact.ContactID > 0 ? EntityState.Modified : EntityState.Added;
                return db.SaveChanges();
            }
        }

        /// <summary>
        /// Add new case in the database.
        /// </summary>
        /// <param name="courtCase">Case instance with values to save.</param>
        /// <returns></returns>
        public int AddCase(Case courtCase)
        {
            // Same upsert rule keyed on CaseID.
            using (var db = new LDMSEntities())
            {
                db.Entry(courtCase).State = courtCase.CaseID > 0 ? EntityState.Modified : EntityState.Added;
                return db.SaveChanges();
            }
        }

        /// <summary>
        /// Add case hearing
        /// </summary>
        /// <param name="caseHearing">Case Hearing instance with values.</param>
        /// <returns></returns>
        public int AddCaseHearing(CaseHearing caseHearing)
        {
            // Same upsert rule keyed on CaseHearingID.
            using (var db = new LDMSEntities())
            {
                db.Entry(caseHearing).State = caseHearing.CaseHearingID > 0 ? EntityState.Modified : EntityState.Added;
                return db.SaveChanges();
            }
        }

        /// <summary>
        /// Add reference instance to the db.
        /// </summary>
        /// <param name="refBook">Reference instance to save.</param>
        /// <returns></returns>
        public int AddReference(ReferenceBook refBook)
        {
            // Same upsert rule keyed on RefID.
            using(var db = new LDMSEntities())
            {
                db.Entry(refBook).State = refBook.RefID > 0 ? EntityState.Modified : EntityState.Added;
                return db.SaveChanges();
            }
        }

        /// <summary>
        /// Validate users login.
        /// </summary>
        /// <param name="userName">string value containing username.</param>
        /// <param name="password">string value containing password.</param>
        /// <returns></returns>
        public Login ValidateLogin(string userName, string password)
        {
            // Returns null when no row has both this user name and this password.
            using (var db = new LDMSEntities())
            {
                return db.Logins.Where(s => s.UserName == userName && s.Password == password).FirstOrDefault();
            }
        }

        /// <summary>
        /// Return all users in the system.
        /// </summary>
        /// <returns></returns>
        public IList<Login> GetAllUsers()
        {
            // Each read opens its own context and materializes with ToList or FirstOrDefault
            // before the using block disposes it. The returned entities are therefore detached
            // from any context.
            using (var db = new LDMSEntities())
            {
                return db.Logins.OrderBy(s => s.DisplayName).ToList();
            }
        }

        /// <summary>
        /// Return all courts in the system
        /// </summary>
        /// <returns></returns>
        public IList<Court> GetAllCourts(int isActiveFlag)
        {
            using (var db = new LDMSEntities())
            {
                // Only 1 filters to active courts; any other value returns every court, inactive
                // ones included.
                if (isActiveFlag == 1)
                {
                    return db.Courts.Where(s => s.IsActive).OrderBy(s => s.CourtName).ToList();
                }
                else
                {
                    return db.Courts.OrderBy(s => s.CourtName).ToList();
                }
            }
        }
     
        /// <summary>
        /// Return all contacts from the system.
        /// </summary>
        /// <returns></returns>
        public IList<Contact> GetContactByType(int typeID)
        {
            using (var db = new LDMSEntities())
            {
                // A typeID of 0 means no filter; any other value matches ContactTypeId exactly.
                if (typeID == 0)
                    return db.Contacts.OrderBy(s => s.FirstName).ToList();
                else
                    return db.Contacts.Where(s => s.ContactTypeId == typeID).OrderBy(s => s.FirstName).ToList();
            }

        }

        /// <summary>
        /// Return all type masters from the system, or those matching the code.
        /// </summary>
        /// <returns></returns>
        public IList<TypeMaster> GetTypes(string code)
        {
            using (var db = new LDMSEntities())
            {
                // Only the empty string returns every type. Null is not treated as empty and goes
                // to the Code filter instead.
                if (code == string.Empty)
                    return db.TypeMasters.OrderBy(s => s.TypeName).ToList();
                else
                    return db.TypeMasters.Where(s => s.Code == code).OrderBy(s => s.TypeName).ToList();
            }
        }

        /// <summary>
        /// Return all cases from the system.
        /// </summary>
        /// <returns></returns>
        public IList<Case> GetAllCases()
        {
            using (var db = new LDMSEntities())
            {
                return db.Cases.OrderBy(s => s.CaseTitle).ToList();
            }
        }

        /// <summary>
        /// Returns case hearing detail.
        /// </summary>
        /// <param name="caseId">int value representing case id.</param>
        /// <returns></returns>
        public CaseHearing GetCaseHearingById(int caseId)
        {
            using (var db = new LDMSEntities())
            {
                // This matches on CaseID, not on a hearing key. For a case with several hearings
                // it returns one of them, with no ordering applied.
                return db.CaseHearings.Where(s => s.CaseID == caseId).FirstOrDefault();
            }
        }

        /// <summary>
        /// Returns case detail by given case id.
        /// </summary>
        /// <param name="caseId">int value representing case id.</param>
        /// <returns></returns>
        public Case GetCaseByCaseID(int caseId)
        {
            using (var db = new LDMSEntities())
            {
                return db.Cases.Where(s => s.CaseID == caseId).FirstOrDefault();
            }
        }

        /// <summary>
        /// Returns list of type master matching the code passed.
        /// </summary>
        /// <param name="code">string value representing code.</param>
        /// <returns></returns>
        public List<TypeMaster> GetTypeMasters(string code)
        {
            using (var db = new LDMSEntities())
            {
                return db.TypeMasters.Where(t => t.Code == code).ToList();
            }
        }

        /// <summary>
        /// Returns all type masters matching the code passed in the list.
        /// </summary>
        /// <param name="codes">List of string value representing type master codes.</param>
        /// <returns></returns>
        public List<TypeMaster> GetTypeMasters(List<string> codes)
        {
            using (var db = new LDMSEntities())
            {
                // Contains on the list becomes an IN filter. An empty list returns no rows.
                return db.TypeMasters.Where(t => codes.Contains(t.Code)).ToList();
            }
        }

        #region Search Methods

        /// <summary>
        /// Searches user who matches the passed criteria.
        /// </summary>
        /// <param name="parameters">List of key value pair as q criteria to filter the users.</param>
        /// <returns></returns>
        public List<Login> SearchUser(List<KeyValuePair<string, string>> parameters)
        {
            using (var db = new LDMSEntities())
            {
                // Each recognised key adds one more Where, so all filters are combined with AND. A
                // key given twice adds two conditions. An empty list returns every user.
                IQueryable<Login> query = db.Logins.AsQueryable();
                parameters.ForEach(p =>
                {

                    // Keys are matched case-insensitively. A null key throws, and unknown keys are
                    // skipped.
                    switch (p.Key.ToLower())
                    {
                        case "username":
                            query = query.Where(s => p.Value == s.UserName);
                            break;
                        case "displayname":
                            query = query.Where(s => p.Value == s.DisplayName);
                            break;
                        case "active":
                            // Convert.ToBoolean accepts only "true" or "false" in any case and
                            // throws FormatException otherwise. A null value becomes false.
                            bool active = Convert.ToBoolean(p.Value);
                            query = query.Where(s => active == s.IsActive);
                            break;
                        default:
                            break;
                    }
                });

                // The query runs here, inside the using block, while the context is still open.
                return query.ToList();
            }
        }

        /// <summary>
        /// Searches contact which matches the passed criteria.
        /// </summary>
        /// <param name="parameters">List of key value pair as q criteria to filter the contacts.</param>
        /// <returns></returns>
        public List<Contact> SearchContact(List<KeyValuePair<string, string>> parameters)
        {
            using (var db = new LDMSEntities())
            {
                // Filters are combined with AND, and unknown keys are ignored. An empty list
                // returns every contact.
                IQueryable<Contact> query = db.Contacts.AsQueryable();
                parameters.ForEach(p =>
                {
                    switch (p.Key.ToLower())
                    {
                        case "name":
                            // Contains is a substring match. A name hit in either FirstName or
                            // LastName is enough.
                            query = query.Where(s => s.FirstName.Contains(p.Value) || s.LastName.Contains(p.Value));
                            break;
                        case "contact":
                            query = query.Where(s => s.PrimaryContact.Contains(p.Value) || s.SecondaryContact.Contains(p.Value));
                            break;
                        case "address":
                            query = query.Where(s => s.Address1.Contains(p.Value) || s.Address2.Contains(p.Value));
                            break;
                        case "city":
                            // City, zip, email, primary and secondary filters require exact
                            // equality rather than a substring match.
                            query = query.Where(s => p.Value == s.City);
                            break;
                        case "zip":
                            query = query.Where(s => p.Value == s.ZipCode);
                            break;
                        case "email":
                            query = query.Where(s => p.Value == s.Email);
                            break;
                        case "primary":
                            query = query.Where(s => p.Value == s.PrimaryContact);
                            break;
                        case "secondary":
                            query = query.Where(s => p.Value == s.SecondaryContact);
                            break;
                        default:
                            break;
                    }
                });

                return query.ToList();
            }
        }

        /// <summary>
        /// Searches court which matches the passed criteria.
        /// </summary>
        /// <param name="parameters">List of key value pair as q criteria to filter the courts.</param>
        /// <returns></returns>
        public List<Court> SearchCourt(List<KeyValuePair<string, string>> parameters)
        {
            using (var db = new LDMSEntities())
            {
                int value = 0;
                // Filters are combined with AND, and unknown keys are ignored.
                IQueryable<Court> query = db.Courts.AsQueryable();
                parameters.ForEach(p =>
                {
                    switch (p.Key.ToLower())
                    {
                        case "city":
                            query = query.Where(s => p.Value == s.City);
                            break;
                        case "zip":
                            query = query.Where(s => p.Value == s.ZipCode);
                            break;
                        case "state":
                            // Convert.ToInt32 returns 0 for a null value and throws
                            // FormatException for non-numeric text.
                            value = Convert.ToInt32(p.Value);
                            query = query.Where(s => value == s.StateID);
                            break;
                        case "name":
                            query = query.Where(s => p.Value == s.CourtName);
                            break;
                        default:
                            break;
                    }
                });

                return query.ToList();
            }
        }

        /// <summary>
        /// Searches Reference which matches the passed criteria.
        /// </summary>
        /// <param name="parameters">List of key value pair as q criteria to filter the reference.</param>
        /// <returns></returns>
        public List<ReferenceBook> SearchReference(List<KeyValuePair<string, string>> parameters)
        {
            using (var db = new LDMSEntities())
            {
                // Filters are combined with AND, and unknown keys are ignored.
                IQueryable<ReferenceBook> query = db.ReferenceBooks.AsQueryable();
                parameters.ForEach(p =>
                {
                    switch (p.Key.ToLower())
                    {
                        // The "case" key searches the Notes text by substring.
                        case "case":
                            query = query.Where(s => s.Notes.Contains(p.Value));
                            break;
                        case "tag":
                            query = query.Where(s => s.Tags.Contains(p.Value));
                            break;
                        case "refdate":
                            // Convert.ToDateTime parses with the current culture, and a null value
                            // becomes DateTime.MinValue. The comparison is exact, so a stored time
                            // of day must match too.
                            DateTime date = Convert.ToDateTime(p.Value);
                            query = query.Where(s => date == s.RefDate);
                            break;
                        default:
                            break;
                    }
                });

                return query.ToList();
            }
        }

        /// <summary>
        /// Searches Case which matches the passed criteria.
        /// </summary>
        /// <param name="parameters">List of key value pair as q criteria to filter the Case.</param>
        /// <returns></returns>
        public List<Case> SearchCase(List<KeyValuePair<string, string>> parameters)
        {
            using (var db = new LDMSEntities())
            {
                // Filters are combined with AND, and unknown keys fall through the switch without
                // effect.
                IQueryable<Case> query = db.Cases.AsQueryable();
                parameters.ForEach(p => {
                    // Declared inside the lambda, so each filter captures its own variable. The
                    // query only runs at ToList, so a variable shared across iterations would make
                    // every integer filter read the last value assigned.
                    int value = 0;
                    switch (p.Key.ToLower())
                    {
                        case "title":
                            query = query.Where(s => s.CaseTitle.Contains(p.Value));
                            break;
                        case "desc":
                            query = query.Where(s => s.CaseDescription.Contains(p.Value));
                            break;
                        case "court":
                            // Court, advocate and party keys expect numeric IDs. A null value
                            // becomes 0 and non-numeric text throws FormatException.
                            value = Convert.ToInt32(p.Value);
                            query = query.Where(s => value == s.CourtID);
                            break;
                        case "oppadvocate":
                            value = Convert.ToInt32(p.Value);
                            query = query.Where(s => value == s.OppositionAdvocateID);
                            break;
                        case "oppparty":
                            value = Convert.ToInt32(p.Value);
                            query = query.Where(s => value == s.OppositionPartyID);
                            break;
                        case "partyadvocate":
                            value = Convert.ToInt32(p.Value);
                            query = query.Where(s => value == s.AdvocateID);
                            break;
                        case "party":
                            value = Convert.ToInt32(p.Value);
                            query = query.Where(s => value == s.PartyID);
                            break;
                    }
                });

                return query.ToList();
            }
        }

        /// <summary>
        /// Searches Hearing which matches the passed criteria.
        /// </summary>
        /// <param name="parameters">List of key value pair as q criteria to filter the Hearing.</param>
        /// <returns></returns>
        public List<CaseHearing> SearchHearing(List<KeyValuePair<string, string>> parameters)
        {
            using (var db = new LDMSEntities())
            {
                int value = 0;
                // Filters are combined with AND, and unknown keys are ignored.
                IQueryable<CaseHearing> query = db.CaseHearings.AsQueryable();
                parameters.ForEach(p => {
                    switch (p.Key.ToLower())
                    {
                        case "case":
                            value = Convert.ToInt32(p.Value);
                            query = query.Where(s => value == s.CaseID);
                            break;
                        case "party":
                            // Navigates from the hearing to its case's party. A substring hit in
                            // either first or last name matches.
                            query = query.Where(s => s.Case.ContactParty.FirstName.Contains(p.Value) || s.Case.ContactParty.LastName.Contains(p.Value));
                            break;
                        case "hearingdate":
                            // Exact DateTime equality, so the time of day must match. A null value
                            // becomes DateTime.MinValue.
                            DateTime date = Convert.ToDateTime(p.Value);
                            query = query.Where(s => date.Equals(s.HearingDate));
                            break;
                        case "nexthearing":
                            DateTime nextDate = Convert.ToDateTime(p.Value);
                            query = query.Where(s => nextDate == s.NextHearingDate);
                            break;
                        case "oppparty":
                            // Matches the hearing's own opposition contact by substring of first
                            // or last name.
                            query = query.Where(s => s.OppositionContact.FirstName.Contains(p.Value) || s.OppositionContact.LastName.Contains(p.Value));
                            break;

                    }
                });

                return query.ToList();
            }
        }
        #endregion
    }
}
