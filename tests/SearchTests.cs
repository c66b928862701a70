/*
 * Checks each repository search method with key and value pairs built by Criteria, whose keys come
 * from Constants. Each test instance puts its own random tag into its names, cities or text, so
 * matches come only from rows that test added, even though other tests share the tables. The cases
 * cover matching part of a text field, combining several criteria so that all must hold, and a
 * court search that ignores an unknown key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace BraroRa.LDMS.Data.Tests
{
    [Collection("Database")]
    public class SearchTests
    {
        readonly LDMSRepository repository = new LDMSRepository();
        /// <summary>
        /// xUnit makes a new instance for each test, so every test gets its own eight-character
        /// tag.
        /// </summary>
        readonly string tag = Guid.NewGuid().ToString("N").Substring(0, 8);

        /// <summary>
        /// Pairs consecutive arguments into keys and values. Four arguments make pairs from
        /// positions 0 and 1 and from positions 2 and 3, and the integer division drops an odd last
        /// argument.
        /// </summary>
        static List<KeyValuePair<string, string>> Criteria(params string[] keysAndValues) =>
            Enumerable.Range(0, keysAndValues.Length / 2).Select(i => new KeyValuePair<string, string>(keysAndValues[2 * i], keysAndValues[2 * i + 1])).ToList();

        [Fact]
        public void SearchUser_ByUserName_DisplayNameAndActive()
        {
            var active = new Login { UserName = "a" + tag, DisplayName = "Clerk " + tag, IsActive = true };
            var inactive = new Login { UserName = "i" + tag, DisplayName = "Clerk " + tag, IsActive = false };
            repository.AddUser(active);
            repository.AddUser(inactive);

            Assert.Equal(active.LoginID, Assert.Single(repository.SearchUser(Criteria(Constants.USERNAME, "a" + tag))).LoginID);
            Assert.Equal(2, repository.SearchUser(Criteria(Constants.DISPLAYNAME, "Clerk " + tag)).Count);
            // Adding ACTIVE "false" to the shared display name narrows two matches down to the
            // inactive user, so the criteria combine and the flag is read from text.
            Assert.Equal(inactive.LoginID, Assert.Single(repository.SearchUser(Criteria(Constants.DISPLAYNAME, "Clerk " + tag, Constants.ACTIVE, "false"))).LoginID);
        }

        [Fact]
        public void SearchContact_ByPartOfNameNumberOrAddress_AndCity()
        {
            var john = RepositoryTests.NewContact(repository, "John" + tag, "Doe", city: tag);
            var smith = RepositoryTests.NewContact(repository, "Mary", "Smith" + tag, city: tag);
            var jones = new Contact { FirstName = "Mary", LastName = "Jones", PrimaryContact = "98220" + tag, Address1 = "12 Baker Street " + tag, ContactTypeId = 1, City = tag, IsActive = true, CreatedDate = DateTime.Now };
            repository.AddContact(jones);
            RepositoryTests.NewContact(repository, "John" + tag, "Doe", city: "Elsewhere");

            // The tag is inside john's first name and smith's last name but not in jones's name,
            // so NAME matches part of either name field.
            var found = repository.SearchContact(Criteria(Constants.NAME, tag, Constants.CITY, tag));
            Assert.Equal(new[] { john.ContactID, smith.ContactID }, found.Select(c => c.ContactID).OrderBy(id => id));
            // Only jones has the tag in PrimaryContact, after a leading run of digits, so CONTACT
            // matches part of the number.
            Assert.Equal(jones.ContactID, Assert.Single(repository.SearchContact(Criteria(Constants.CONTACT, tag))).ContactID);
            Assert.Equal(jones.ContactID, Assert.Single(repository.SearchContact(Criteria(Constants.ADDRESS, "Baker Street " + tag))).ContactID);
        }

        [Fact]
        public void SearchCourt_ByStateAndCity_IgnoringUnknownKeys()
        {
            var match = RepositoryTests.NewCourt(repository, true, tag, 5);
            RepositoryTests.NewCourt(repository, true, tag, 6);
            RepositoryTests.NewCourt(repository, true, "Other", 5);

            Assert.Equal(match.CourtID, Assert.Single(repository.SearchCourt(Criteria(Constants.STATE, "5", Constants.CITY, tag))).CourtID);
            // The unknown key adds no condition, so both courts in the tagged city come back
            // whatever their state.
            Assert.Equal(2, repository.SearchCourt(Criteria(Constants.CITY, tag, "unknown", "x")).Count);
        }

        [Fact]
        public void AddReference_SavesIt_AndSearchReferenceFindsByTagNotesAndRefDate()
        {
            var first = new ReferenceBook { Notes = "Bail granted " + tag, Tags = "bail, appeal, " + tag, RefDate = new DateTime(2024, 1, 15) };
            var second = new ReferenceBook { Notes = "Rent arrears " + tag, Tags = "rent, " + tag, RefDate = new DateTime(2024, 2, 20) };
            repository.AddReference(first);
            repository.AddReference(second);

            Assert.Equal(first.RefID, Assert.Single(repository.SearchReference(Criteria(Constants.TAG, "appeal, " + tag))).RefID);
            // The tag alone matches both references, and the REFDATE text in year-month-day form
            // keeps only the second.
            Assert.Equal(second.RefID, Assert.Single(repository.SearchReference(Criteria(Constants.TAG, tag, Constants.REFDATE, "2024-02-20"))).RefID);
            Assert.Equal(first.RefID, Assert.Single(repository.SearchReference(Criteria(Constants.CASE, "granted " + tag))).RefID);
        }

        [Fact]
        public void SearchCase_ByCourtAndParty_UsesEachCriterionsOwnValue_AndByPartOfTitleOrDescription()
        {
            var court = RepositoryTests.NewCourt(repository, true);
            var smith = RepositoryTests.NewContact(repository, "Smith", tag);
            var jones = RepositoryTests.NewContact(repository, "Jones", tag);
            repository.AddCase(new Case { CaseTitle = "Smith v Jones " + tag, CourtID = court.CourtID, PartyID = smith.ContactID });
            var wanted = new Case { CaseTitle = "Jones v Patel " + tag, CaseDescription = "Boundary dispute", CourtID = court.CourtID, PartyID = jones.ContactID };
            repository.AddCase(wanted);

            // Both cases share the court, so only the party criterion, read with its own value,
            // separates wanted from the other case.
            var found = repository.SearchCase(Criteria(Constants.COURT, court.CourtID.ToString(), Constants.PARTY, jones.ContactID.ToString()));
            Assert.Equal(wanted.CaseID, Assert.Single(found).CaseID);
            Assert.Equal(2, repository.SearchCase(Criteria(Constants.TITLE, tag)).Count);
            Assert.Equal(wanted.CaseID, Assert.Single(repository.SearchCase(Criteria(Constants.DESC, "dispute", Constants.COURT, court.CourtID.ToString()))).CaseID);
        }

        [Fact]
        public void SearchHearing_ByCasePartyDatesAndOppositionParty()
        {
            var ravi = RepositoryTests.NewContact(repository, "Ravi" + tag, "Kumar");
            var sunil = RepositoryTests.NewContact(repository, "Sunil" + tag, "Das");
            var other = RepositoryTests.NewContact(repository, "Other" + tag, "Party");
            // The party is set on the case, not on the hearing, so the party searches below must
            // reach it through the case of each hearing.
            var courtCase = new Case { CaseTitle = "Kumar v Das", PartyID = ravi.ContactID };
            var otherCase = new Case { CaseTitle = "Party v Das", PartyID = other.ContactID };
            repository.AddCase(courtCase);
            repository.AddCase(otherCase);
            var first = new CaseHearing { CaseID = courtCase.CaseID, HearingDate = new DateTime(2026, 1, 5), NextHearingDate = new DateTime(2026, 2, 9), OppositionPartyID = sunil.ContactID };
            var second = new CaseHearing { CaseID = courtCase.CaseID, HearingDate = new DateTime(2026, 2, 9), NextHearingDate = new DateTime(2026, 3, 16) };
            var third = new CaseHearing { CaseID = otherCase.CaseID, HearingDate = new DateTime(2026, 1, 5), OppositionPartyID = sunil.ContactID };
            repository.AddCaseHearing(first);
            repository.AddCaseHearing(second);
            repository.AddCaseHearing(third);

            // Sorting the IDs makes each comparison independent of result order; the expected
            // arrays list hearings in the order they were added.
            Func<List<KeyValuePair<string, string>>, IEnumerable<int>> ids = criteria => repository.SearchHearing(criteria).Select(h => h.CaseHearingID).OrderBy(id => id);
            Assert.Equal(new[] { first.CaseHearingID, second.CaseHearingID }, ids(Criteria(Constants.CASE, courtCase.CaseID.ToString())));
            // A fragment of the party's first name finds both hearings of courtCase and none of
            // otherCase.
            Assert.Equal(new[] { first.CaseHearingID, second.CaseHearingID }, ids(Criteria(Constants.PARTY, "avi" + tag)));
            // The hearing date narrows the party's two hearings down to first; second was held on
            // first's next hearing date, which HEARINGDATE does not match.
            Assert.Equal(new[] { first.CaseHearingID }, ids(Criteria(Constants.PARTY, $"Ravi{tag}", Constants.HEARINGDATE, "2026-01-05")));
            Assert.Equal(new[] { second.CaseHearingID }, ids(Criteria(Constants.CASE, courtCase.CaseID.ToString(), Constants.NEXTHEARING, "2026-03-16")));
            // The fragment of sunil's first name matches the opposition party set on the hearings
            // themselves, across both cases.
            Assert.Equal(new[] { first.CaseHearingID, third.CaseHearingID }, ids(Criteria(Constants.OPPPARTY, "unil" + tag)));
        }
    }
}
