/*
 * Exercises the provider's storage against the live database: poll round trips, length limits that
 * reject a whole save, counter increments, per-application variables and the example console host.
 * Assertions read rows back both through the provider and with raw SQL through Database.Scalar.
 */
using System;
using System.IO;
using Nolics.ORMapper.Base;
using Xunit;

namespace Telerik.Polls.Data.Tests
{
    public class PollTests
    {
        /// <summary>
        /// xUnit builds a new class instance for each test, so every test gets a fresh provider.
        /// </summary>
        private readonly NolicsPollsProvider provider = Database.Provider();

        [Fact]
        public void PollIsStoredUpdatedAndDeleted()
        {
            // Starting the window one second early lets the timestamp checks below pass for a poll
            // created right away.
            DateTime before = DateTime.Now.AddSeconds(-1);
            Poll poll = (Poll)provider.CreatePoll();
            poll.Title = "Lunch";
            provider.UpdatePoll(poll);

            Assert.Equal("Lunch", Database.Scalar("SELECT Title FROM sf_Polls_PollData WHERE ID = @p0", poll.ID));
            Poll stored = (Poll)provider.GetPollById(poll.ID);
            Assert.Equal("tester", stored.Owner);
            Assert.InRange(stored.CreationDate, before, DateTime.Now);
            Assert.InRange(stored.LastModified, before, DateTime.Now);

            stored.Title = "Dinner";
            provider.UpdatePoll(stored);
            Assert.Equal("Dinner", Database.Scalar("SELECT Title FROM sf_Polls_PollData WHERE ID = @p0", poll.ID));

            provider.DeletePoll(poll.ID);
            Assert.Null(provider.GetPollById(poll.ID));
            // An id that was never stored also yields null rather than an exception.
            Assert.Null(provider.GetPollById(Guid.NewGuid()));
        }

        [Fact]
        public void TitleOver200CharactersStoresNothing()
        {
            Poll poll = (Poll)provider.CreatePoll();
            // 201 characters is one past the 200-character limit the test name states.
            poll.Title = new string('t', 201);
            Guid id = poll.ID;
            Assert.Throws<LengthException>(() => provider.UpdatePoll(poll));
            // The failed update must not leave a partly saved row behind.
            Assert.Null(provider.GetPollById(id));
        }

        [Fact]
        public void RefusedEditsLeaveStoredValuesAndVotesCount()
        {
            // The saved poll has one question, "Where?", with one answer, "Pizza", so index 0
            // below picks each of them.
            Poll poll = Database.SavePoll(provider, "Kept", "Where?", "Pizza");
            Poll edited = (Poll)provider.GetPollById(poll.ID);
            edited.Title = new string('t', 250);
            Assert.Throws<LengthException>(() => provider.UpdatePoll(edited));
            Question question = (Question)provider.GetQuestions(poll.ID)[0];
            question.Text = new string('q', 201);
            Assert.Throws<LengthException>(() => provider.UpdateQuestion(question));

            Assert.Equal("Kept", ((Poll)provider.GetPollById(poll.ID)).Title);
            Assert.Equal("Where?", ((Question)provider.GetQuestionById(question.ID)).Text);
            // Each counter starts at zero, so a single increment of 1 should read back as exactly
            // 1, even after the refused edits above.
            provider.IncrementVoterCount(poll.ID, 1);
            provider.IncrementResultsViews(poll.ID, 1);
            provider.IncrementAnswerCount(((Answer)provider.GetAnswers(question.ID)[0]).ID, 1);
            Assert.Equal(1, Database.Scalar("SELECT VoterNumber FROM sf_Polls_PollData WHERE ID = @p0", poll.ID));
            Assert.Equal(1, Database.Scalar("SELECT ResultsBoxDisplayCounter FROM sf_Polls_PollData WHERE ID = @p0", poll.ID));
            // Filtering by QuestionID is enough here because the question has only the one answer.
            Assert.Equal(1, Database.Scalar("SELECT VoteCount FROM sf_Polls_AnswerData WHERE QuestionID = @p0", question.ID));
        }

        [Fact]
        public void VariablesAreKeptPerApplication()
        {
            // The "/other" provider shares the database, but its variables must stay apart from
            // the default application's.
            NolicsPollsProvider other = Database.Provider("/other");
            provider.SetVariable("Color", "red");
            other.SetVariable("Color", "blue");
            // Setting the same name again overwrites "red" rather than adding a second value.
            provider.SetVariable("Color", "green");

            Assert.Equal("green", provider.GetVariable("Color"));
            Assert.Equal("blue", other.GetVariable("Color"));
            // A name that was never set reads back as an empty string, not null.
            Assert.Equal("", provider.GetVariable("Unknown"));
        }

        [Fact]
        public void ExampleHostSavesAndPrintsPoll()
        {
            // Console output is redirected so the host's printout can be checked; the finally
            // block restores it even if Main throws.
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                Assert.Equal(0, Example.Program.Main(new[] { "Example title", "Where?", "Pizza" }));
            }
            finally
            {
                Console.SetOut(console);
            }
            Assert.Contains("\"Example title\" by " + Environment.UserName, output.ToString());
            // The question is indented two spaces and each answer four, with its vote count.
            Assert.Contains("  Where?" + Environment.NewLine + "    Pizza: 0 votes", output.ToString());
            Assert.Contains("Stored polls:", output.ToString());
            // The last printed line must report the same total that the provider returns after the
            // example's poll was added.
            Assert.EndsWith(provider.TotalOfPolls() + " polls in all" + Environment.NewLine, output.ToString());
        }
    }
}
