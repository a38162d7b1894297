/*
 * Checks the schema setup that runs when a provider is built. An empty database must end up with
 * tables and a SchemaVersion variable equal to the assembly build number. A later build reruns the
 * upgrade only when the stored number differs.
 */
using System;
using Xunit;

namespace Telerik.Polls.Data.Tests
{
    public class InitializeTests
    {
        [Fact]
        public void EmptyDatabaseGetsSchemaAndVersion()
        {
            // Drops every table so that the next provider starts from an empty database.
            Database.Scalar("DROP SCHEMA public CASCADE; CREATE SCHEMA public AUTHORIZATION polls");
            NolicsPollsProvider provider = Database.Provider();
            Assert.Equal(typeof(Poll).Assembly.GetName().Version.Build.ToString(), provider.GetVariable("SchemaVersion"));
            Assert.Equal(0L, Database.Scalar("SELECT count(*) FROM sf_Polls_PollData"));
            Assert.Equal("Unspecified error!", provider.Description);
        }

        [Fact]
        public void UpgradesOnlyWhenStoredVersionDiffers()
        {
            NolicsPollsProvider provider = Database.Provider();
            Poll poll = (Poll)provider.CreatePoll();
            poll.Title = "kept";
            provider.UpdatePoll(poll);
            Database.Scalar("DROP TABLE sf_Polls_IPData");

            // The stored version still matches, so this build must not recreate the dropped table.
            Database.Provider();
            Assert.Null(Database.Scalar("SELECT to_regclass('sf_polls_ipdata')::text"));

            // Setting the stored version to '0' forces a mismatch, so the next build upgrades
            // without losing the saved poll.
            Database.Scalar("UPDATE sf_Polls_VariableData SET Value = '0' WHERE Name = 'SchemaVersion'");
            provider = Database.Provider();
            Assert.NotNull(Database.Scalar("SELECT to_regclass('sf_polls_ipdata')::text"));
            Assert.Equal("kept", ((Poll)provider.GetPollById(poll.ID)).Title);
            Assert.NotEqual("0", provider.GetVariable("SchemaVersion"));
        }
    }
}
