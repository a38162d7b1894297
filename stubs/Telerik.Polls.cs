// Stand-in for the host's polls contract (Telerik.Polls): the provider base class that the host
// loads from its configuration, the item interfaces, the query filter and the application helper.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration.Provider;
using System.Globalization;

namespace Telerik.Polls
{
    public abstract class PollsProvider : ProviderBase
    {
        public abstract string Application { get; }
        public abstract IList<IPollItem> GetPolls(PollsQueryFilter filters, string sortExp);
        public abstract IList<IPollItem> GetPolls(PollsQueryFilter filters);
        public abstract IPollItem GetPollById(Guid id);
        public abstract IList<IPollItem> GetAllPolls();
        public abstract int TotalOfPolls();
        public abstract void DeletePoll(Guid id);
        public abstract IPollItem CreatePoll();
        public abstract void UpdatePoll(IPollItem updatedPoll);
        public abstract void ResetVotes(Guid id);
        public abstract void IncrementVoterCount(Guid id, int incrementNumber);
        public abstract void IncrementResultsViews(Guid id, int incrementNumber);
        public abstract IList<IQuestionItem> GetQuestions(Guid id);
        public abstract IQuestionItem GetQuestionById(Guid id);
        public abstract void DeleteQuestion(Guid id);
        public abstract IQuestionItem CreateQuestion(IPollItem poll);
        public abstract void UpdateQuestion(IQuestionItem updatedQuestion);
        public abstract IList<IAnswerItem> GetAnswers(Guid questionId);
        public abstract IAnswerItem GetAnswerById(Guid id);
        public abstract void DeleteAnswer(Guid id);
        public abstract IAnswerItem CreateAnswer(IQuestionItem question);
        public abstract void IncrementAnswerCount(Guid id, int incrementNumber);
        public abstract void UpdateAnswer(IAnswerItem updatedAnswer);
        public abstract IList<IIpAddressItem> GetIPs(Guid pollId);
        public abstract IIpAddressItem GetIPAddress(Guid pollId, string ipAddress);
        public abstract IIpAddressItem CreateIpAddress();
        public abstract void DeleteIPAddress(Guid pollId, string ipAddress);
        public abstract void DeleteIPAddresses(Guid pollId);
        public abstract void UpdateIpAddress(IIpAddressItem ip);
        public abstract void SetVariable(string name, string value);
        public abstract string GetVariable(string name);
    }

    public interface IPollItem
    {
        IList Questions { get; }
    }

    public interface IQuestionItem
    {
        IList Answers { get; }
        IPollItem Poll { get; }
    }

    public interface IAnswerItem
    {
        IQuestionItem Question { get; }
    }

    public interface IIpAddressItem
    {
    }

    /// <summary>The host names no layout here; a question's layout is stored as its int value.</summary>
    public enum QuestionLayout
    {
    }

    public class PollsQueryFilter
    {
        public string Title { get; set; }
        public CultureInfo Culture { get; set; }
        public string Owner { get; set; }
        public bool ShowActive { get; set; }
        public bool Active { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
    }

    public static class ApplicationHelper
    {
        /// <summary>The application name configured for the provider (applicationName), else "/".</summary>
        public static string GetApplication(NameValueCollection config)
        {
            string application = config["applicationName"];
            return string.IsNullOrEmpty(application) ? "/" : application;
        }
    }
}
