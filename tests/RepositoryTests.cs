/*
 * Checks the repository's add, lookup, listing and filter methods against the shared test
 * database, one behavior per test. Rows from other tests stay in the same tables, so each test
 * tells its own rows apart through Unique suffixes or generated IDs. The static helpers NewCourt
 * and NewContact save a row and return it with its generated ID, and SearchTests reuses them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace BraroRa.LDMS.Data.Tests
{
    /// <summary>
    /// Joining the Database collection gives this class the fixture that recreates ldms_test before
    /// the tests run, and the tests in one collection do not run in parallel.
    /// </summary>
    [Collection("Database")]
    public class RepositoryTests
    {
        readonly LDMSRepository repository = new LDMSRepository();

        /// <summary>
        /// Appends the first eight hex digits of a new GUID, so names and codes differ from the
        /// rows that other tests add.
        /// </summary>
        static string Unique(string text) => text + " " + Guid.NewGuid().ToString("N").Substring(0, 8);

        internal static Court NewCourt(LDMSRepository repository, bool active, string city = "Pune", int stateID = 1)
        {
            // The court is saved before it is returned, so callers can read its CourtID straight
            // away.
            var court = new Court { CourtName = Unique("Court"), City = city, StateID = stateID, ZipCode = "411001", IsActive = active, CreatedBy = 1, CreatedDate = DateTime.Now };
            repository.AddCourt(court);
            return court;
        }

        internal static Contact NewContact(LDMSRepository repository, string firstName, string lastName, int typeID = 1, string city = "Pune")
        {
            var contact = new Contact { FirstName = firstName, LastName = lastName, ContactTypeId = typeID, City = city, IsActive = true, CreatedDate = DateTime.Now };
            repository.AddContact(contact);
            return contact;
        }

        [Fact]
        public void AddUser_InsertsThenUpdatesTheSameRow()
        {
            var login = new Login { UserName = Unique("user"), Password = "secret", DisplayName = "Before", IsActive = true };
            Assert.Equal(1, repository.AddUser(login));
            Assert.True(login.LoginID > 0);

            // A new object that carries an existing LoginID makes AddUser update that row instead
            // of inserting another one, and the test expects 1 again.
            var changed = new Login { LoginID = login.LoginID, UserName = login.UserName, Password = "secret", DisplayName = "After", IsActive = false };
            Assert.Equal(1, repository.AddUser(changed));

            // Filtering by the unchanged UserName and asserting a single match shows that no
            // second row was added.
            var saved = repository.GetAllUsers().Where(u => u.UserName == login.UserName).ToList();
            Assert.Single(saved);
            Assert.Equal("After", saved[0].DisplayName);
            Assert.False(saved[0].IsActive);
        }

        [Fact]
        public void AddCase_SavesEachRoleInItsOwnColumn_AndGetAllCasesAndGetCaseByCaseIDReturnIt()
        {
            var party = NewContact(repository, "Party", "One");
            var advocate = NewContact(repository, "Advocate", "Two");
            var oppParty = NewContact(repository, "OppParty", "Three");
            var oppAdvocate = NewContact(repository, "OppAdvocate", "Four");
            var court = NewCourt(repository, true);
            var login = new Login { UserName = Unique("clerk"), Password = "pw", DisplayName = "Clerk", IsActive = true };
            repository.AddUser(login);
            var status = new TypeMaster { Code = "STATUS", TypeName = "Open" };
            // The status is saved through its own context first, so its generated TypeMasterID can
            // fill the StatusID of the case.
            using (var db = new LDMSEntities()) { db.TypeMasters.Add(status); db.SaveChanges(); }

            var courtCase = new Case
            {
                CaseTitle = Unique("Case"), CaseDescription = "Land dispute", PartyID = party.ContactID, AdvocateID = advocate.ContactID,
                OppositionPartyID = oppParty.ContactID, OppositionAdvocateID = oppAdvocate.ContactID, CourtID = court.CourtID,
                StatusID = status.TypeMasterID, CreatedBy = login.LoginID, CreatedDate = DateTime.Now
            };
            Assert.Equal(1, repository.AddCase(courtCase));

            var saved = repository.GetCaseByCaseID(courtCase.CaseID);
            Assert.Equal(courtCase.CaseTitle, saved.CaseTitle);
            // Both arrays run party, advocate, opposition party, opposition advocate, court,
            // status, creator, so a key saved into the wrong column shows up as a mismatch at that
            // position.
            Assert.Equal(new int?[] { party.ContactID, advocate.ContactID, oppParty.ContactID, oppAdvocate.ContactID, court.CourtID, status.TypeMasterID, login.LoginID },
                new[] { saved.PartyID, saved.AdvocateID, saved.OppositionPartyID, saved.OppositionAdvocateID, saved.CourtID, saved.StatusID, saved.CreatedBy });
            Assert.Null(repository.GetCaseByCaseID(-1));
            Assert.Contains(repository.GetAllCases(), c => c.CaseID == courtCase.CaseID);
        }

        [Fact]
        public void AddCaseHearing_SavesTheHearing_AndGetCaseHearingByIdFindsItByCase()
        {
            // Only a title is set, so the other keys of the case stay null and the hearing needs
            // nothing else saved first.
            var courtCase = new Case { CaseTitle = Unique("Case") };
            repository.AddCase(courtCase);
            var hearing = new CaseHearing { CaseID = courtCase.CaseID, JudgeName = "Justice Rao", HearingDate = new DateTime(2026, 3, 2), NextHearingDate = new DateTime(2026, 4, 6), Notes = "Adjourned" };
            Assert.Equal(1, repository.AddCaseHearing(hearing));

            // The lookup is given the case ID, and the ID of the returned hearing must be the one
            // just saved.
            var saved = repository.GetCaseHearingById(courtCase.CaseID);
            Assert.Equal(hearing.CaseHearingID, saved.CaseHearingID);
            Assert.Equal(new DateTime(2026, 4, 6), saved.NextHearingDate);
            Assert.Null(repository.GetCaseHearingById(-1));
        }

        [Fact]
        public void ValidateLogin_ReturnsTheUserOnlyForTheRightPassword()
        {
            var login = new Login { UserName = Unique("user"), Password = "right", DisplayName = "User", IsActive = true };
            repository.AddUser(login);

            Assert.Equal(login.LoginID, repository.ValidateLogin(login.UserName, "right").LoginID);
            Assert.Null(repository.ValidateLogin(login.UserName, "wrong"));
        }

        [Fact]
        public void GetAllUsers_ListsUsersByDisplayName()
        {
            // The zz user is added before the aa user, so a listing in insertion order would fail
            // the check below.
            var second = new Login { UserName = Unique("user"), DisplayName = Unique("zz") };
            var first = new Login { UserName = Unique("user"), DisplayName = Unique("aa") };
            repository.AddUser(second);
            repository.AddUser(first);

            var names = repository.GetAllUsers().Select(u => u.UserName).ToList();
            // IndexOf must be non-negative first, because a missing name gives -1, which would
            // otherwise pass as coming before the second name.
            Assert.True(names.IndexOf(first.UserName) >= 0 && names.IndexOf(first.UserName) < names.IndexOf(second.UserName));
        }

        [Fact]
        public void AddCourt_SavesTheCourt_AndGetAllCourtsListsActiveOnlyForFlagOne()
        {
            var active = NewCourt(repository, true);
            var inactive = NewCourt(repository, false);
            // GetAllCourts(0) must include the inactive court. The dates are compared within a
            // millisecond because the database column keeps fewer fractional digits than the
            // 100-nanosecond ticks of DateTime.
            Assert.Equal(inactive.CreatedDate, repository.GetAllCourts(0).Single(c => c.CourtID == inactive.CourtID).CreatedDate, TimeSpan.FromMilliseconds(1));

            var activeOnly = repository.GetAllCourts(1);
            Assert.Contains(activeOnly, c => c.CourtID == active.CourtID);
            Assert.All(activeOnly, c => Assert.True(c.IsActive));
        }

        [Fact]
        public void AddContact_SavesTheContact_AndGetContactByTypeListsAllForZero_ElseThatType()
        {
            var lawyer = NewContact(repository, "Lawyer", Unique("L"), 2);
            var client = NewContact(repository, "Client", Unique("C"), 3);

            // Type 0 is expected to return contacts of every type; any other value returns only
            // that ContactTypeId.
            var all = repository.GetContactByType(0);
            Assert.Contains(all, c => c.ContactID == lawyer.ContactID);
            Assert.Contains(all, c => c.ContactID == client.ContactID);
            var lawyers = repository.GetContactByType(2);
            Assert.Contains(lawyers, c => c.ContactID == lawyer.ContactID);
            Assert.All(lawyers, c => Assert.Equal(2, c.ContactTypeId));
        }

        [Fact]
        public void GetTypesAndGetTypeMasters_ListAllOrByCode()
        {
            // Fresh codes keep the counts below from including lookup rows that other tests add.
            string stage = Unique("STAGE"), kind = Unique("KIND");
            using (var db = new LDMSEntities())
            {
                db.TypeMasters.AddRange(new TypeMaster { Code = stage, TypeName = "Trial" }, new TypeMaster { Code = stage, TypeName = "Appeal" }, new TypeMaster { Code = kind, TypeName = "Civil" });
                db.SaveChanges();
            }

            // Trial is added before Appeal but is listed after it, so the results are expected in
            // TypeName order.
            Assert.Equal(new[] { "Appeal", "Trial" }, repository.GetTypes(stage).Select(t => t.TypeName));
            // An empty code returns every row, so the count is limited to this test's two codes:
            // two rows under stage plus one under kind gives 3.
            Assert.Equal(3, repository.GetTypes("").Count(t => t.Code == stage || t.Code == kind));
            Assert.Equal(2, repository.GetTypeMasters(stage).Count);
            Assert.Equal(3, repository.GetTypeMasters(new List<string> { stage, kind }).Count);
        }
    }
}
