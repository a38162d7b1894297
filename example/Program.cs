using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Security.Principal;
using System.Threading;
using Telerik.Polls;
using Telerik.Polls.Data;

namespace Example
{
    /// <summary>
    /// A short host: it loads the polls provider named in App.config as the host does, saves a poll
    /// whose title is the first argument and reads it back.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.Error.WriteLine("Usage: Example.exe TITLE");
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
            provider.UpdatePoll(poll);

            Poll stored = (Poll)provider.GetPollById(poll.ID);
            Console.WriteLine("Saved poll {0}: \"{1}\" by {2}, created {3}", stored.ID, stored.Title, stored.Owner, stored.CreationDate);
            return 0;
        }
    }
}
