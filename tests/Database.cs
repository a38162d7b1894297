/*
 * Test helpers for the Postgres database named by the "Polls" connection string. Provider starts a
 * NolicsPollsProvider from the same kind of config collection the host passes to Initialize.
 * SavePoll and Vote build items through that provider and save them with its own update calls.
 * Scalar reads single values back with raw SQL, so tests can check what was actually stored.
 */
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Security.Principal;
using System.Threading;
using Npgsql;
using Telerik.Polls.Data;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Telerik.Polls.Data.Tests
{
    /// <summary>The test database of App.config, and providers started on it as the host starts them.</summary>
    public static class Database
    {
        public static NolicsPollsProvider Provider(string application = null)
        {
            // Sets the principal on the calling thread, so UserManager.GetCurrentUserName returns
            // "tester" for the rest of the test.
            Thread.CurrentPrincipal = new GenericPrincipal(new GenericIdentity("tester"), new string[0]);
            NolicsPollsProvider provider = new NolicsPollsProvider();
            // Without applicationName, ApplicationHelper.GetApplication falls back to "/". For
            // example, Provider() works in "/" and Provider("other") works in "other".
            NameValueCollection config = new NameValueCollection { { "connectionStringName", "Polls" } };
            if (application != null)
            {
                config["applicationName"] = application;
            }
            provider.Initialize("Polls", config);
            return provider;
        }

        /// <summary>A poll with one question and its answers, saved in one UpdatePoll.</summary>
        public static Poll SavePoll(NolicsPollsProvider provider, string title, string question, params string[] answers)
        {
            Poll poll = (Poll)provider.CreatePoll();
            poll.Title = title;
            Question item = (Question)provider.CreateQuestion(poll);
            item.Text = question;
            foreach (string answer in answers)
            {
                ((Answer)provider.CreateAnswer(item)).Text = answer;
            }
            provider.UpdatePoll(poll);
            return poll;
        }

        /// <summary>The address of a vote in the poll, saved.</summary>
        public static IpAddress Vote(NolicsPollsProvider provider, Poll poll, string address)
        {
            IpAddress ip = (IpAddress)provider.CreateIpAddress();
            ip.Address = address;
            ip.PollID = poll.ID;
            // The vote date is fixed, so every address saved here carries the same date.
            ip.VoteDate = new DateTime(2021, 5, 6, 7, 8, 9);
            provider.UpdateIpAddress(ip);
            return ip;
        }

        public static object Scalar(string sql, params object[] values)
        {
            // Each call opens and closes its own connection, separate from the provider's.
            using (NpgsqlConnection connection = new NpgsqlConnection(ConfigurationManager.ConnectionStrings["Polls"].ConnectionString))
            {
                connection.Open();
                using (NpgsqlCommand command = new NpgsqlCommand(sql, connection))
                {
                    for (int i = 0; i < values.Length; i++)
                    {
                        // The SQL names its values @p0, @p1 and so on, in argument order. In
                        // Scalar("SELECT count(*) FROM t WHERE id = @p0", id), the id binds to
                        // @p0.
                        command.Parameters.AddWithValue("p" + i, values[i]);
                    }
                    object result = command.ExecuteScalar();
                    // A database NULL becomes null. A query that returns no row also gives null,
                    // because ExecuteScalar returns null then.
                    return result is DBNull ? null : result;
                }
            }
        }
    }
}
