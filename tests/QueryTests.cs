/*
 * Tests the provider's poll queries, voter address storage and failure cases against the database
 * through the shared Database helpers. Every test gets a new instance with a fresh mark, and Save
 * puts that mark in front of each title. Titles then filters by the mark and strips it again, so
 * the assertions see only this test's polls, in the order the provider returns them. The current
 * thread principal is set before saving because the tests expect the poll owner to come from it.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Security.Principal;
using System.Threading;
using Nolics.ORMapper.Base;
using Xunit;

namespace Telerik.Polls.Data.Tests
{
    public class QueryTests
    {
        private readonly NolicsPollsProvider provider = Database.Provider();
        // Every poll of a test has this in its title, so the polls of other tests stay out.
        private readonly string mark = Guid.NewGuid().ToString("N");

        /// <summary>
        /// Saves a poll with one question and one answer, then applies change and stores it again,
        /// because the changed fields are only written by UpdatePoll.
        /// </summary>
        private Poll Save(string title, Action<Poll> change = null)
        {
            Poll poll = Database.SavePoll(provider, mark + title, "Where?", "Pizza");
            if (change != null)
            {
                change(poll);
                provider.UpdatePoll(poll);
            }
            return poll;
        }

        private string[] Titles(PollsQueryFilter filter, string sortExp = "")
        {
            // Overwrites any title the caller set, since the mark is what limits results to this
            // instance's polls.
            filter.Title = mark;
            return provider.GetPolls(filter, sortExp).Cast<Poll>().Select(p => p.Title.Substring(mark.Length)).ToArray();
        }

        [Fact]
        public void FiltersSelectPolls()
        {
            // The owner name only contains the mark, so the Owner filter below is expected to
            // match part of the name.
            Thread.CurrentPrincipal = new GenericPrincipal(new GenericIdentity("owner-" + mark), new string[0]);
            Save("A", p => { p.CultureID = 1033; p.Activated = true; p.CreationDate = new DateTime(2020, 1, 1); });
            Save("B", p => { p.CultureID = 1031; p.CreationDate = new DateTime(2020, 1, 2); });
            Thread.CurrentPrincipal = new GenericPrincipal(new GenericIdentity("tester"), new string[0]);
            Save("C", p => p.CreationDate = new DateTime(2020, 1, 3));

            // With no sort expression the newest creation date comes first: C (3 Jan), B (2 Jan),
            // A (1 Jan).
            Assert.Equal(new[] { "C", "B", "A" }, Titles(new PollsQueryFilter()));
            Assert.Equal(new[] { "A", "B" }, Titles(new PollsQueryFilter { Owner = mark }, "Title"));
            // Only A has culture 1033, which is the identifier for en-US.
            Assert.Equal(new[] { "A" }, Titles(new PollsQueryFilter { Culture = new CultureInfo("en-US") }));
            // Active alone changes nothing, so all three polls come back; it only filters when
            // ShowActive is set.
            Assert.Equal(new[] { "C", "B", "A" }, Titles(new PollsQueryFilter { Active = true }));
            Assert.Equal(new[] { "A" }, Titles(new PollsQueryFilter { ShowActive = true, Active = true }));
            Assert.Equal(new[] { "C", "B" }, Titles(new PollsQueryFilter { ShowActive = true, Active = false }));
            Assert.Equal(new[] { "B", "A" }, Titles(new PollsQueryFilter { StartDate = new DateTime(2020, 1, 1), EndDate = new DateTime(2020, 1, 2) }, "Title DESC"));
            // A, created the day before StartDate, is still listed, so a StartDate with no EndDate
            // is expected not to narrow the list.
            Assert.Equal(new[] { "C", "B", "A" }, Titles(new PollsQueryFilter { StartDate = new DateTime(2020, 1, 2) }));
        }

        [Fact]
        public void AllPollsAreListedAndCounted()
        {
            Poll poll = Save("A");
            int total = provider.TotalOfPolls();
            Assert.Equal(total, provider.GetAllPolls().Count);
            Assert.Equal(total, provider.GetPolls(null).Count);
            Assert.Contains(provider.GetAllPolls(), p => ((Poll)p).ID == poll.ID);
            // count(*) comes back as a long, hence the cast of the provider's int total.
            Assert.Equal((long)total, Database.Scalar("SELECT count(*) FROM sf_Polls_PollData"));
        }

        [Fact]
        public void NamedQueriesRunOnTheConnection()
        {
            Poll active = Save("A", p => p.Activated = true);
            Poll archived = Save("B", p => p.Archive = true);
            Question question = (Question)provider.GetQuestions(active.ID).Single();
            IpAddress ip = (IpAddress)provider.CreateIpAddress();
            ip.Address = "10.0.0.9";
            ip.Poll = active;
            provider.UpdateIpAddress(ip);

            Assert.Equal(provider.TotalOfPolls(), Polls.GetResults().Count);
            // The named queries run with the argument 1 and are expected to return activated polls
            // that are not archived.
            Assert.Contains(active, GetAllPolls.GetResults(1));
            Assert.DoesNotContain(archived, GetAllPolls.GetResults(1));
            Assert.All(GetAllPolls.GetResults(1), p => Assert.True(p.Activated));
            Assert.Contains(archived, GetArchivePolls.GetResults(1));
            Assert.DoesNotContain(active, GetArchivePolls.GetResults(1));
            Assert.Equal(new[] { question }, GetAllQuestions.GetResults(active.ID).ToArray());
            Assert.Contains(provider.GetAnswers(question.ID)[0], GetAllAnswers.GetResults());
            Assert.Contains(ip, GetAllIps.GetResults());
            Assert.Equal(new[] { ip }, GetIpAddress.GetResults("10.0.0.9", active.ID).ToArray());
            Assert.Equal(0, GetIpAddress.GetResults("10.0.0.9", archived.ID).Count);
        }

        [Fact]
        public void VoterAddressesAreStoredFoundAndDeleted()
        {
            Poll poll = Save("A");
            Question question = (Question)provider.GetQuestions(poll.ID).Single();
            provider.IncrementAnswerCount(((Answer)provider.GetAnswers(question.ID)[0]).ID, 3);
            IpAddress ip = Database.Vote(provider, poll, "10.0.0.1");
            Database.Vote(provider, poll, "10.0.0.2");

            // Same, not Equal: the lookup is expected to return the very instance Vote gave back.
            Assert.Same(ip, provider.GetIPAddress(poll.ID, "10.0.0.1"));
            Assert.Equal(new DateTime(2021, 5, 6, 7, 8, 9), ip.VoteDate);
            Assert.Null(provider.GetIPAddress(poll.ID, "10.0.0.3"));
            Assert.Equal(new[] { "10.0.0.1", "10.0.0.2" }, provider.GetIPs(poll.ID).Cast<IpAddress>().Select(i => i.Address).OrderBy(a => a).ToArray());

            provider.DeleteIPAddress(poll.ID, "10.0.0.1");
            Assert.Null(provider.GetIPAddress(poll.ID, "10.0.0.1"));
            // A second delete of an address that is already gone throws instead of doing nothing.
            Assert.Throws<NotSupportedException>(() => provider.DeleteIPAddress(poll.ID, "10.0.0.1"));

            // The poll is loaded before its addresses are deleted, so saving it afterwards shows
            // that the update keeps the title change and does not bring the addresses back.
            Poll edited = (Poll)provider.GetPollById(poll.ID);
            edited.Title = "B";
            provider.DeleteIPAddresses(poll.ID);
            provider.UpdatePoll(edited);
            Assert.Empty(provider.GetIPs(poll.ID));
            Assert.Equal("B", ((Poll)provider.GetPollById(poll.ID)).Title);
            Database.Vote(provider, poll, "10.0.0.3");
            ((Poll)provider.GetPollById(poll.ID)).DeleteIPAddresses();
            Assert.Empty(provider.GetIPs(poll.ID));
            // Votes is still 3, the count added to the answer earlier, so deleting address rows
            // leaves vote counts unchanged.
            Assert.Equal(3, ((Poll)provider.GetPollById(poll.ID)).Votes);
        }

        [Fact]
        public void InvalidAddressesFail()
        {
            Poll poll = Save("A");
            // A 42-character address is rejected, and the check below shows that no row is left
            // behind.
            Assert.Throws<LengthException>(() => Database.Vote(provider, poll, new string('1', 42)));
            Assert.Empty(provider.GetIPs(poll.ID));
            Assert.Throws<ArgumentNullException>(() => provider.UpdateIpAddress(null));
        }
    }
}
