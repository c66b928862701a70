/*
 * Runs one end-to-end pass through the repository. It makes sure the schema exists, then adds a
 * user, a court, two contacts, a case and a hearing, and reads them back through login validation,
 * the case list, a lookup and two searches. Each add comes before any later object that uses its
 * generated ID, because LoginID, CourtID, ContactID and CaseID are read from the objects after
 * they are saved.
 */
using System;
using System.Collections.Generic;
using BraroRa.LDMS.Data;

// Calls the library as the application does; the connection comes from LDMS_CONNECTION, else the
// database ldms on localhost.
using (var db = new LDMSEntities())
{
    // EnsureCreated builds the tables from the model only when the database has none, so later
    // runs keep the rows that are already there.
    db.Database.EnsureCreated();
}

var repository = new LDMSRepository();
// The tick count gives a different user name on every run, because rows from earlier runs stay in
// the database.
var login = new Login { UserName = "clerk" + DateTime.Now.Ticks, Password = "secret", DisplayName = "Court Clerk", IsActive = true };
repository.AddUser(login);
var court = new Court { CourtName = "District Court", City = "Pune", StateID = 1, ZipCode = "411001", IsActive = true, CreatedBy = login.LoginID, CreatedDate = DateTime.Now };
repository.AddCourt(court);
var party = new Contact { FirstName = "Asha", LastName = "Rao", ContactTypeId = 1, City = "Pune", IsActive = true, CreatedBy = login.LoginID, CreatedDate = DateTime.Now };
var opposition = new Contact { FirstName = "Vikram", LastName = "Shah", ContactTypeId = 1, City = "Pune", IsActive = true, CreatedBy = login.LoginID, CreatedDate = DateTime.Now };
repository.AddContact(party);
repository.AddContact(opposition);
var courtCase = new Case { CaseTitle = "Rao v Shah", CaseDescription = "Boundary dispute", PartyID = party.ContactID, OppositionPartyID = opposition.ContactID, CourtID = court.CourtID, CreatedBy = login.LoginID, CreatedDate = DateTime.Now };
repository.AddCase(courtCase);
repository.AddCaseHearing(new CaseHearing { CaseID = courtCase.CaseID, JudgeName = "Justice Mehta", HearingDate = DateTime.Today, NextHearingDate = DateTime.Today.AddDays(28), OppositionPartyID = opposition.ContactID, CourtID = court.CourtID, Notes = "Adjourned", CreatedBy = login.LoginID, CreatedDate = DateTime.Now });

Console.WriteLine($"Login valid: {repository.ValidateLogin(login.UserName, "secret")?.DisplayName}");
Console.WriteLine("Cases:");
foreach (var c in repository.GetAllCases())
    Console.WriteLine($"  {c.CaseID}: {c.CaseTitle} (court {c.CourtID}, party {c.PartyID})");
// The lookup takes the case ID, not a hearing ID, and returns the hearing of that case.
var hearing = repository.GetCaseHearingById(courtCase.CaseID);
Console.WriteLine($"Hearing of case {courtCase.CaseID}: {hearing.JudgeName}, {hearing.HearingDate:d}, next {hearing.NextHearingDate:d}, {hearing.Notes}");
Console.WriteLine("SearchCase court and party:");
// Both criteria apply together, so only cases in this court with this party come back; the IDs are
// passed as text.
foreach (var c in repository.SearchCase(new List<KeyValuePair<string, string>> { new(Constants.COURT, court.CourtID.ToString()), new(Constants.PARTY, party.ContactID.ToString()) }))
    Console.WriteLine($"  {c.CaseID}: {c.CaseTitle}");
Console.WriteLine("SearchHearing opposition party \"Vikram\":");
foreach (var h in repository.SearchHearing(new List<KeyValuePair<string, string>> { new(Constants.OPPPARTY, "Vikram"), new(Constants.CASE, courtCase.CaseID.ToString()) }))
    Console.WriteLine($"  hearing {h.CaseHearingID} of case {h.CaseID} on {h.HearingDate:d}");
