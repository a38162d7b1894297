/*
 * Tests how polls, questions, answers and vote counters are stored, linked, counted and deleted.
 * Each test saves a fresh poll through Database.SavePoll and checks the result both through the
 * provider and with raw SQL through Database.Scalar. The SQL checks make sure the rows, not only
 * the objects in memory, match what the provider reports. Texts sorts answer texts so the
 * comparisons do not depend on the order the provider returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Nolics.ORMapper.Base;
using Xunit;

namespace Telerik.Polls.Data.Tests
{
    public class QuestionTests
    {
        private readonly NolicsPollsProvider provider = Database.Provider();

        private static string[] Texts(IEnumerable<IAnswerItem> answers)
        {
            return answers.Cast<Answer>().Select(a => a.Text).OrderBy(t => t).ToArray();
        }

        /// <summary>
        /// Only the id is passed as a parameter; table and column are put into the SQL text as
        /// given. count(*) comes back as a long.
        /// </summary>
        private static long Count(string table, string column, Guid id)
        {
            return (long)Database.Scalar("SELECT count(*) FROM " + table + " WHERE " + column + " = @p0", id);
        }

        [Fact]
        public void PollQuestionAndAnswersAreStoredAndLinked()
        {
            Poll poll = Database.SavePoll(provider, "Lunch", "Where?", "Pizza", "Sushi", "Salad");

            Question question = (Question)provider.GetQuestions(poll.ID).Single();
            Assert.Equal("Where?", question.Text);
            // Same, not Equal: looking up the question by its id is expected to return the
            // instance GetQuestions already gave back.
            Assert.Same(question, provider.GetQuestionById(question.ID));
            Assert.Equal(poll.ID, ((Poll)((IQuestionItem)question).Poll).ID);
            IList<IAnswerItem> answers = provider.GetAnswers(question.ID);
            Assert.Equal(new[] { "Pizza", "Salad", "Sushi" }, Texts(answers));
            Answer answer = (Answer)provider.GetAnswerById(((Answer)answers[0]).ID);
            Assert.Same(question, answer.Question);
            Assert.Equal(3L, Count("sf_Polls_AnswerData", "QuestionID", question.ID));
        }

        [Fact]
        public void QuestionAddedToStoredPollIsStoredWithAnswersAndAnswerUpdates()
        {
            Poll poll = Database.SavePoll(provider, "Lunch", "Where?", "Pizza");
            // The question is created on a poll loaded from storage, and the answer is created on
            // that question. A single UpdateQuestion stores both, which is why the poll ends up
            // with two questions.
            Question question = (Question)provider.CreateQuestion(provider.GetPollById(poll.ID));
            question.Text = "When?";
            ((Answer)provider.CreateAnswer(question)).Text = "Noon";
            provider.UpdateQuestion(question);

            Assert.Equal(2, provider.GetQuestions(poll.ID).Count);
            Answer noon = (Answer)provider.GetAnswers(question.ID).Single();
            Assert.Equal("Noon", noon.Text);

            noon.Text = "One";
            provider.UpdateAnswer(noon);
            // Reads the Text column directly, so this proves UpdateAnswer wrote the row.
            Assert.Equal("One", Database.Scalar("SELECT Text FROM sf_Polls_AnswerData WHERE ID = @p0", noon.ID));
        }

        [Fact]
        public void VotesGiveSharesAndCounters()
        {
            Poll poll = Database.SavePoll(provider, "Lunch", "Where?", "Pizza", "Sushi", "Salad");
            Question question = (Question)provider.GetQuestions(poll.ID).Single();
            // Sorting by text gives Pizza, Salad, Sushi. So index 0 is Pizza and index 2 is Sushi.
            Answer[] answers = provider.GetAnswers(question.ID).Cast<Answer>().OrderBy(a => a.Text).ToArray();
            Assert.All(answers, a => Assert.Equal(0, a.Percentage));

            provider.IncrementAnswerCount(answers[0].ID, 3);
            provider.IncrementAnswerCount(answers[2].ID, 1);
            provider.IncrementVoterCount(poll.ID, 4);
            provider.IncrementResultsViews(poll.ID, 2);

            // 3 of 4 votes give 75 and 1 of 4 give 25. These objects were loaded before the
            // increments and still report the new shares.
            Assert.Equal(new double[] { 75, 0, 25 }, answers.Select(a => a.Percentage).ToArray());
            Poll stored = (Poll)provider.GetPollById(poll.ID);
            Assert.Equal(4, stored.Votes);
            // VoterNumber is an int column, unlike the long from count(*).
            Assert.Equal(4, (int)Database.Scalar("SELECT VoterNumber FROM sf_Polls_PollData WHERE ID = @p0", poll.ID));
            Assert.Equal(2, (int)Database.Scalar("SELECT ResultsBoxDisplayCounter FROM sf_Polls_PollData WHERE ID = @p0", poll.ID));
        }

        [Fact]
        public void ResetVotesZeroesCountsAndDeletesAddresses()
        {
            Poll poll = Database.SavePoll(provider, "Lunch", "Where?", "Pizza", "Sushi");
            Question question = (Question)provider.GetQuestions(poll.ID).Single();
            foreach (Answer answer in provider.GetAnswers(question.ID))
            {
                provider.IncrementAnswerCount(answer.ID, 2);
            }
            provider.IncrementVoterCount(poll.ID, 4);
            Database.Vote(provider, poll, "10.0.0.1");
            Database.Vote(provider, poll, "10.0.0.2");
            // The poll is loaded before the reset and saved after it. The checks show the later
            // save keeps the new title without restoring the old counts or addresses.
            Poll edited = (Poll)provider.GetPollById(poll.ID);
            edited.Title = "Dinner";

            provider.ResetVotes(poll.ID);
            provider.UpdatePoll(edited);

            // coalesce turns the null sum of no rows into 0, and sum comes back as a long.
            Assert.Equal(0L, (long)Database.Scalar("SELECT coalesce(sum(VoteCount), 0) FROM sf_Polls_AnswerData WHERE QuestionID = @p0", question.ID));
            Assert.Equal(0, (int)Database.Scalar("SELECT VoterNumber FROM sf_Polls_PollData WHERE ID = @p0", poll.ID));
            Assert.Equal(0L, Count("sf_Polls_IPData", "PollID", poll.ID));
            Assert.Equal("Dinner", Database.Scalar("SELECT Title FROM sf_Polls_PollData WHERE ID = @p0", poll.ID));
        }

        [Fact]
        public void DeletesCascadeToChildrenButNotToAddresses()
        {
            Poll poll = Database.SavePoll(provider, "Lunch", "Where?", "Pizza", "Sushi");
            Poll other = Database.SavePoll(provider, "Other", "What?", "Kept");
            Question question = (Question)provider.GetQuestions(poll.ID).Single();
            Database.Vote(provider, poll, "10.0.0.1");

            provider.DeleteAnswer(((Answer)provider.GetAnswers(question.ID)[0]).ID);
            Assert.Equal(1L, Count("sf_Polls_AnswerData", "QuestionID", question.ID));

            // Deleting a question also deletes its remaining answer rows.
            provider.DeleteQuestion(question.ID);
            Assert.Null(provider.GetQuestionById(question.ID));
            Assert.Equal(0L, Count("sf_Polls_AnswerData", "QuestionID", question.ID));

            // A second poll is saved so the delete below runs with both a question and an address
            // row present.
            poll = Database.SavePoll(provider, "Lunch", "Where?", "Pizza", "Sushi");
            question = (Question)provider.GetQuestions(poll.ID).Single();
            Database.Vote(provider, poll, "10.0.0.1");
            provider.DeletePoll(poll.ID);
            Assert.Equal(0L, Count("sf_Polls_QuestionData", "PollID", poll.ID));
            Assert.Equal(0L, Count("sf_Polls_AnswerData", "QuestionID", question.ID));
            // The address row outlives its poll: DeletePoll removes questions and answers but not
            // addresses.
            Assert.Equal(1L, Count("sf_Polls_IPData", "PollID", poll.ID));
            // The unrelated poll keeps its answer, so each delete only reaches the children of the
            // deleted item.
            Assert.Equal(new[] { "Kept" }, Texts(provider.GetAnswers(((Question)provider.GetQuestions(other.ID).Single()).ID)));
        }

        [Fact]
        public void EmptyTextsAreRemovedOnSave()
        {
            Poll poll = Database.SavePoll(provider, "Lunch", "Where?", "Pizza", "Sushi");
            Question question = (Question)provider.GetQuestions(poll.ID).Single();
            Answer pizza = provider.GetAnswers(question.ID).Cast<Answer>().Single(a => a.Text == "Pizza");
            pizza.Text = "";
            // Saving the question drops the answer whose text is now empty, instead of storing an
            // empty text.
            provider.UpdateQuestion(question);
            Assert.Equal(new[] { "Sushi" }, Texts(provider.GetAnswers(question.ID)));

            Poll stored = (Poll)provider.GetPollById(poll.ID);
            ((Question)provider.GetQuestions(poll.ID).Single()).Text = "";
            provider.UpdatePoll(stored);
            Assert.Empty(provider.GetQuestions(poll.ID));
            Assert.Equal(0L, Count("sf_Polls_AnswerData", "QuestionID", question.ID));
        }

        [Fact]
        public void TextsOver200CharactersStoreNothing()
        {
            Assert.Throws<LengthException>(() => Database.SavePoll(provider, "Long question", new string('q', 201)));
            Assert.Throws<LengthException>(() => Database.SavePoll(provider, "Long answer", "Where?", new string('a', 201)));
            // No poll titled "Long ..." remains after the failed saves, so a text over 200
            // characters leaves nothing stored, not even the poll row.
            Assert.Equal(0L, (long)Database.Scalar("SELECT count(*) FROM sf_Polls_PollData WHERE Title LIKE 'Long %'"));
            Assert.Equal(0L, (long)Database.Scalar("SELECT count(*) FROM sf_Polls_QuestionData WHERE length(Text) > 200"));
        }
    }
}
