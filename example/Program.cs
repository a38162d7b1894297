using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Linq;
using System.Security.Principal;
using System.Threading;
using Telerik.Polls;
using Telerik.Polls.Data;

namespace Example
{
    /// <summary>
    /// A short host: it loads the polls provider named in App.config as the host does, saves a poll
    /// whose title is the first argument, with a question and its answers when they are given, reads
    /// it back, and lists every stored poll.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.Error.WriteLine("Usage: Example.exe TITLE [QUESTION [ANSWER...]]");
                return 2;
            }
            // Sign-in is the host's: this one runs as the user who started it.
            Thread.CurrentPrincipal = new GenericPrincipal(new GenericIdentity(Environment.UserName), new string[0]);

            NameValueCollection settings = new NameValueCollection((NameValueCollection)ConfigurationManager.GetSection("polls"));
            PollsProvider provider = (PollsProvider)Activator.CreateInstance(Type.GetType(settings["type"], true));
            settings.Remove("type");
            provider.Initialize("NolicsPollsProvider", settings);

            Poll poll = (Poll)provider.CreatePoll();
            poll.Title = args[0];
            if (args.Length > 1)
            {
                Question question = (Question)provider.CreateQuestion(poll);
                question.Text = args[1];
                foreach (string answer in args.Skip(2))
                {
                    ((Answer)provider.CreateAnswer(question)).Text = answer;
                }
            }
            provider.UpdatePoll(poll);

            Console.Write("Saved ");
            Print(provider, (Poll)provider.GetPollById(poll.ID));

            Console.WriteLine();
            Console.WriteLine("Stored polls:");
            foreach (Poll stored in provider.GetAllPolls())
            {
                Print(provider, stored);
            }
            Console.WriteLine("{0} polls in all", provider.TotalOfPolls());
            return 0;
        }

        private static void Print(PollsProvider provider, Poll poll)
        {
            Console.WriteLine("poll {0}: \"{1}\" by {2}, created {3}", poll.ID, poll.Title, poll.Owner, poll.CreationDate);
            foreach (Question question in provider.GetQuestions(poll.ID))
            {
                Console.WriteLine("  {0}", question.Text);
                foreach (Answer answer in provider.GetAnswers(question.ID))
                {
                    Console.WriteLine("    {0}: {1} votes", answer.Text, answer.VoteCount);
                }
            }
        }
    }
}
