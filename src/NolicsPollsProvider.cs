using System;
using System.Collections.Specialized;
using Telerik.Polls.Data.Resources;
using System.Collections.Generic;
using System.Security.Permissions;
using Nolics.ORMapper.Base;
using System.Reflection;
using System.ComponentModel;
using System.Security;
using Nolics.ORMapper;

namespace Telerik.Polls.Data
{
    ///<summary>
    /// Polls provider built with Nolics data access framework
    ///</summary>
    public class NolicsPollsProvider : PollsProvider
    {
        private string application;
        private OdbDataProvider odbProvider;
        #region Constructor
        
        ///<summary>
        /// Initialize the Polls provider
        ///</summary>
        ///<param name="name">Name of the instance to create</param>
        ///<param name="config">Configuration for the newly instantiated object</param>
        public override void Initialize(string name, NameValueCollection config)
        {
            // Initialization runs under a lock on the provider instance so that concurrent calls
            // cannot interleave the connection setup, the schema check and the upgrade.
            lock (this)
            {
                //Initialize values
                if (String.IsNullOrEmpty(name))
                {
                    name = "NolicsPollsProvider";
                }
                // An absent or empty description is replaced with the default message; Remove
                // comes first so that Add does not leave two values under the same key.
                if (string.IsNullOrEmpty(config["description"]))
                {
                    config.Remove("description");
                    config.Add("description", Messages.UnspecifiedError);
                }
                #region Package names
                SecurityPermission permission =
                    new SecurityPermission(PermissionState.Unrestricted);
                // The application name is read before any variable is accessed, because
                // GetVariable and SetVariable use it as part of the variable key.
                this.application = ApplicationHelper.GetApplication(config);
                #endregion

                // The assembly that holds Poll supplies both the mapped types for the Nolics
                // connection and the build number used as the schema version.
                Assembly currentAssembly = typeof(Poll).Assembly;
                //Initialize the Nolics data connection
                DataConnection.Initialize(false, currentAssembly);

                // Initialize connection and database mapping
                odbProvider = DataAccess.NolicsHelper.SetConnection(config["connectionStringName"], name);
                // SetConnection must run before GetVariable, which loads through odbProvider.
                bool databaseUpgradeRequired = false;
                try
                {
                    string schemaVersion = GetVariable("SchemaVersion");

                    // A missing, empty or unparsable stored version forces an upgrade; a
                    // non-numeric value makes int.Parse throw and lands in the catch below. The
                    // stored version is compared with the Build part of the assembly version only,
                    // so an assembly versioned 3.1.1450.0 expects "1450".
                    if (string.IsNullOrEmpty(schemaVersion) ||
                        int.Parse(schemaVersion) != currentAssembly.GetName().Version.Build)
                    {
                        databaseUpgradeRequired = true;
                    }
                }
                catch
                {
                    // Any failure while reading the version, including a missing variable table
                    // before the first upgrade, is treated as needing an upgrade rather than
                    // stopping initialization.
                    databaseUpgradeRequired = true;
                }

                if (databaseUpgradeRequired)
                {
                    // The schema is changed only when the calling code holds unrestricted security
                    // permission; otherwise initialization fails instead of running against an
                    // outdated schema.
                    if (SecurityManager.IsGranted(permission))
                    {
                        this.odbProvider.Upgrade();
                        // The version is written only after Upgrade returns, so a failed upgrade
                        // leaves the old value in place and the upgrade is attempted again on the
                        // next start.
                        SetVariable("SchemaVersion", currentAssembly.GetName().Version.Build.ToString());
                    }
                    else
                    {
                        throw new InvalidOperationException("Database needs to be upgraded");
                    }
                }

                // The base class is initialized only after the schema check has passed or the
                // upgrade has completed.
                base.Initialize(name, config);

                // These keys are removed after base initialization, so they stay in the
                // configuration while the base class reads it.
                config.Remove("name");
                config.Remove("connectionStringName");
            }
        }

        public override string Application
        {
            get
            {
                return this.application;
            }
        }
        #endregion

        #region GetPolls
        ///<summary>
        /// Retrieves the polls that have sertain properties
        ///</summary>
        ///<param name="filters">Different filters that restricts the result set</param>
        ///<param name="sortExp">Next field/s to be sorted by</param>
        ///<returns>List of polls.</returns>
        public override IList<IPollItem> GetPolls(PollsQueryFilter filters, string sortExp)
        {
            IList<IPollItem> result = new List<IPollItem>();

            PollQuery pollsQuery = new PollQuery();
            if (filters != null)
            {
                if (!String.IsNullOrEmpty(filters.Title))
                {
                    // The title filter is wrapped in % wildcards, so "abc" matches any title
                    // containing abc.
                    pollsQuery.AndCondition("Title", QueryCondition.Contains, "%" + filters.Title + "%");
                }

                if (filters.Culture != null)
                {
                    pollsQuery.AndCondition("CultureID", QueryCondition.EqualsTo, filters.Culture.LCID);
                }

                if (!String.IsNullOrEmpty(filters.Owner))
                {
                    pollsQuery.AndCondition("Owner", QueryCondition.Contains, "%" + filters.Owner + "%");
                }

                // Active is applied only when ShowActive is set; otherwise polls are returned
                // whatever their activation state.
                if (filters.ShowActive)
                {
                    pollsQuery.AndCondition("Activated", QueryCondition.EqualsTo, filters.Active);
                }

                // The date range is applied only when both bounds are given; a single bound is
                // ignored. Both bounds are inclusive.
                if (filters.StartDate != null && filters.EndDate != null)
                {
                    pollsQuery.AndCondition("CreationDate", QueryCondition.GreaterThanOrEqualsTo, filters.StartDate.Value);
                    pollsQuery.AndCondition("CreationDate", QueryCondition.LessThanOrEqualsTo, filters.EndDate.Value);
                }

            }

            // A caller-supplied sort expression is passed to the query's OrderBy; without one, the
            // loaded list is sorted in memory by LastModified, newest first.
            if (!String.IsNullOrEmpty(sortExp))
            {
                pollsQuery.OrderBy = sortExp;
                pollsQuery.LoadAll();
            }
            else
            {
                pollsQuery.LoadAll();
                pollsQuery.Sort("LastModified", ListSortDirection.Descending);
            }

            foreach (IPollItem poll in pollsQuery)
            {
                result.Add(poll);
            }

            return result;
        }

        ///<summary>
        /// Retrieves the polls that have sertain properties
        ///</summary>
        ///<param name="filters">Different filters that restricts the result set</param>
        ///<returns>List of polls.</returns>
        public override IList<IPollItem> GetPolls(PollsQueryFilter filters)
        {
            // An empty sort expression selects the default ordering by LastModified, newest first.
            return this.GetPolls(filters, String.Empty);
        }
        #endregion

        #region GetPollById
        /// <summary>
        /// Returns a poll by specific id.
        /// </summary>
        /// <param name="id">Id of the poll</param>
        /// <returns>Poll object</returns>
        public override IPollItem GetPollById(Guid id)
        {
            Poll poll = new Poll();
            poll.ID = id;

            // Loading goes through the shared ObDataCache, so repeated lookups of the same id may
            // return the cached instance.
            poll =(Poll) OdbClass.LoadByPrimaryKey(poll, odbProvider, ObDataCache.Current);
            // A loaded poll is attached to a new transaction when it has none, so the maintenance
            // methods below can commit changes through CurrentTransaction.
            if (poll != null && ((IOdbClass)poll).CurrentTransaction == null)
            {
                new Transaction().Join(poll);
            }
            return poll;
        }
        #endregion

        #region Get All Polls
        /// <summary>
        /// Returns all polls
        /// </summary>
        /// <returns>Collection of polls</returns>
        public override IList<IPollItem> GetAllPolls()
        {
            Polls polls = new Polls();
            polls.Provider = odbProvider;
            polls.LoadAll();

            IList<IPollItem> result = new List<IPollItem>();
            foreach (IPollItem poll in polls)
            {
                result.Add(poll);
            }

            return result;
        }

        ///<summary>
        /// Returns the total count of the polls
        ///</summary>
        ///<returns>Integer value that represents the count</returns>
        public override int TotalOfPolls()
        {
            // GetAllPolls is a query type separate from the GetAllPolls method; only its Count is
            // used here.
            GetAllPolls allPolls = new GetAllPolls();
            allPolls.Provider = odbProvider;
            allPolls.LoadAll();

            return allPolls.Count;
        }
        #endregion

        #region Polls Maintenance
        /// <summary>
        /// Deletes the poll identified by the id parameter
        /// </summary>
        /// <param name="id">Identifier of the poll to be deleted</param>
        public override void DeletePoll(Guid id)
        {
            //delete the poll
            IOdbClass odbClass = GetPollById(id) as IOdbClass;
            if (odbClass == null)
            {
                throw new NotSupportedException(string.Format(Messages.NotSupportedType, typeof(Poll).Name));
            }

            Transaction transaction = odbClass.CurrentTransaction;
            if (transaction == null)
            {
                transaction = new Transaction();
            }
            // The delete is committed at once; when the poll came from GetPollById it already
            // belongs to the transaction joined there.
            transaction.Delete(odbClass);
            transaction.Commit();

        }

        ///<summary>
        /// Creates a new poll
        ///</summary>
        ///<returns>New poll object</returns>
        public override IPollItem CreatePoll()
        {
            Poll poll = new Poll();
            poll.Title = string.Empty;

            // The new poll is registered in a transaction but not committed; it is written only
            // when UpdatePoll commits it.
            Transaction transaction = new Transaction();
            transaction.Create(poll, odbProvider);

            return poll;
        }

        ///<summary>
        /// Updates a poll information
        ///</summary>
        ///<param name="updatedPoll">Poll to be updated</param>
        public override void UpdatePoll(IPollItem updatedPoll)
        {
            IOdbClass odbClass = updatedPoll as IOdbClass;
            if (odbClass == null)
            {
                throw new NotSupportedException(string.Format(Messages.NotSupportedType, odbClass.GetType().Name));
            }

            Transaction transaction = odbClass.CurrentTransaction;
            if (transaction == null)
            {
                transaction = new Transaction();
                // Objects that have never been saved are created through this provider, while
                // existing ones are joined so that Commit writes their changes.
                if (odbClass.CurrentState == OdbObjectStates.New)
                {
                    transaction.Create(odbClass, this.odbProvider);
                }
                else
                {
                    transaction.Join(odbClass);
                }
            }

            transaction.Commit();
        }

        /// <summary>
        /// Resets the poll votes identified by the id parameter
        /// </summary>
        /// <param name="id">Identifier of the poll</param>
        public override void ResetVotes(Guid id)
        {
            IOdbClass odbClass = GetPollById(id) as IOdbClass;
            if (odbClass == null)
            {
                throw new NotSupportedException(string.Format(Messages.NotSupportedType, typeof(Poll).Name));
            }

            Transaction transaction = odbClass.CurrentTransaction;
            if (transaction == null)
            {
                transaction = new Transaction();
            }

            ((Poll)odbClass).ResetVotes(true);
            transaction.Commit();
        }

        ///<summary>
        /// Increment the voter count, that vote in the poll identified by the specified id
        ///</summary>
        ///<param name="id">Identifier of the poll</param>
        ///<param name="incrementNumber">Number of the votes</param>
        public override void IncrementVoterCount(Guid id, int incrementNumber)
        {
            IOdbClass odbClass = GetPollById(id) as IOdbClass;
            if (odbClass == null)
            {
                throw new NotSupportedException(string.Format(Messages.NotSupportedType, typeof(Poll).Name));
            }

            Transaction transaction = odbClass.CurrentTransaction;
            if (transaction == null)
            {
                transaction = new Transaction();
                if (odbClass.CurrentState == OdbObjectStates.New)
                {
                    transaction.Create(odbClass, this.odbProvider);
                }
            }

            // Join runs even when the object already has a transaction, which is always the case
            // after GetPollById.
            transaction.Join(odbClass);

            ((Poll)odbClass).VoterNumber += incrementNumber;
            transaction.Commit();
        }

        ///<summary>
        /// Increment the count of the viewing of the poll results, that vote in the poll identified by the specified id
        ///</summary>
        ///<param name="id">Identifier of the poll</param>
        ///<param name="incrementNumber">Number of the votes</param>
        public override void IncrementResultsViews(Guid id, int incrementNumber)
        {
            IOdbClass odbClass = GetPollById(id) as IOdbClass;
            if (odbClass == null)
            {
                throw new NotSupportedException(string.Format(Messages.NotSupportedType, typeof(Poll).Name));
            }

            Transaction transaction = odbClass.CurrentTransaction;
            if (transaction == null)
            {
                transaction = new Transaction();
                if (odbClass.CurrentState == OdbObjectStates.New)
                {
                    transaction.Create(odbClass, this.odbProvider);
                }
            }
            transaction.Join(odbClass);

            ((Poll)odbClass).ResultsBoxDisplayCounter += incrementNumber;

            transaction.Commit();
        }
        #endregion

        #region Questions Mainatance

        /// <summary>
        /// Returns the poll's questions
        /// </summary>
        /// <param name="id">Identifier of the poll</param>
        /// <returns>Collection of questions</returns>
        public override IList<IQuestionItem> GetQuestions(Guid id)
        {
            IOdbClass odbClass = GetPollById(id) as IOdbClass;
            if (odbClass == null)
            {
                throw new NotSupportedException(string.Format(Messages.NotSupportedType, typeof(Poll).Name));
            }

            return new List<IQuestionItem>(((Poll)odbClass).Questions);
        }

        /// <summary>
        /// Returns a question by specific id.
        /// </summary>
        /// <param name="id">Id of the question</param>
        /// <returns>Question object</returns>
        public override IQuestionItem GetQuestionById(Guid id)
        {
            Question question = new Question();
            question.ID = id;

            return (Question)OdbClass.LoadByPrimaryKey(question, odbProvider, ObDataCache.Current);
        }

        /// <summary>
        /// Deletes the question identified by the id parameter
        /// </summary>
        /// <param name="id">Identifier of the question to be deleted</param>
        public override void DeleteQuestion(Guid id)
        {
            IOdbClass odbClass = GetQuestionById(id) as IOdbClass;
            if (odbClass == null)
            {
                throw new NotSupportedException(string.Format(Messages.NotSupportedType, typeof(Question).Name));
            }

            Transaction transaction = odbClass.CurrentTransaction;
            if (transaction == null)
            {
                transaction = new Transaction();
            }
            transaction.Join(odbClass);

            odbClass.Delete();
            transaction.Commit();
        }

        ///<summary>
        /// Creates a new question
        ///</summary>
        ///<param name="poll">Poll object (required to create a question)</param>
        ///<returns>New question object</returns>
        public override IQuestionItem CreateQuestion(IPollItem poll)
        {
            Question question = new Question();
            // The question is registered only in the poll's current transaction; when the poll has
            // none, the question stays unsaved until UpdateQuestion creates it.
            if (((IOdbClass)poll).CurrentTransaction != null)
            {
                ((IOdbClass)poll).CurrentTransaction.Create(question, this.odbProvider);
            }
            question.Text = string.Empty;
            question.Poll = (Poll)poll;

            return question;
        }

        /// <summary>
        /// Updates a question
        /// </summary>
        /// <param name="updatedQuestion">Question to be updated</param>
        public override void UpdateQuestion(IQuestionItem updatedQuestion)
        {
            IOdbClass odbClass = updatedQuestion as IOdbClass;
            if (odbClass == null)
            {
                throw new NotSupportedException(string.Format(Messages.NotSupportedType, odbClass.GetType().Name));
            }

            Transaction transaction = odbClass.CurrentTransaction;
            if (transaction == null)
            {
                transaction = new Transaction();
                if (odbClass.CurrentState == OdbObjectStates.New)
                {
                    transaction.Create(odbClass, this.odbProvider);
                }
                else
                {
                    transaction.Join(odbClass);
                }
            }

            // Each answer is moved out of any other transaction and into the question's
            // transaction, so one Commit writes the question and its answers together.
            foreach (IOdbClass odbAnswerClass in ((Question)odbClass).Answers)
            {
                if(odbAnswerClass == null)
                {
                    throw new NotSupportedException(string.Format(Messages.NotSupportedType, odbAnswerClass.GetType().Name));
                }
                if(odbAnswerClass.CurrentTransaction != null)
                {
                    odbAnswerClass.CurrentTransaction.Leave(odbAnswerClass);
                }
                transaction.Join(odbAnswerClass);
            }

            transaction.Commit();
        }
        #endregion

        #region Answers Maintenance
        /// <summary>
        /// Returns the question's answers
        /// </summary>
        /// <param name="questionId">Identifier of the question</param>
        /// <returns>Collection of answers</returns>
        public override IList<IAnswerItem> GetAnswers(Guid questionId)
        {
            IOdbClass odbClass = GetQuestionById(questionId) as IOdbClass;
            if (odbClass == null)
            {
                throw new NotSupportedException(string.Format(Messages.NotSupportedType, typeof(Question).Name));
            }

            return new List<IAnswerItem>(((Question)odbClass).Answers);
        }

        /// <summary>
        /// Returns a answer by specific id.
        /// </summary>
        /// <param name="id">Id of the answer</param>
        /// <returns>Answer object</returns>
        public override IAnswerItem GetAnswerById(Guid id)
        {
            Answer answer = new Answer();
            answer.ID = id;

            return (Answer)OdbClass.LoadByPrimaryKey(answer, odbProvider, ObDataCache.Current);
        }

        /// <summary>
        /// Deletes the answer identified by the id parameter
        /// </summary>
        /// <param name="id">Identifier of the answer to be deleted</param>
        public override void DeleteAnswer(Guid id)
        {
            IOdbClass odbClass = GetAnswerById(id) as IOdbClass;
            if (odbClass == null)
            {
                throw new NotSupportedException(string.Format(Messages.NotSupportedType, typeof(Answer).Name));
            }

            Transaction transaction = odbClass.CurrentTransaction;
            if (transaction == null)
            {
                transaction = new Transaction();
            }
            transaction.Join(odbClass);

            transaction.Delete(odbClass);
            transaction.Commit();
        }

        ///<summary>
        /// Creates a new answer
        ///</summary>
        ///<param name="question">Question object (required to create an answer)</param>
        ///<returns>New answer object</returns>
        public override IAnswerItem CreateAnswer(IQuestionItem question)
        {
            Answer answer = new Answer();
            answer.Text = string.Empty;
            answer.Question = (Question)question;

            // The answer is registered only when the question has a transaction; otherwise it
            // stays new until UpdateAnswer creates it.
            if (((IOdbClass)question).CurrentTransaction != null)
            {
                ((IOdbClass)question).CurrentTransaction.Create(answer, this.odbProvider);
            }
            
            return answer;
        }

        ///<summary>
        /// Increment or decrement the number of votes on the answer
        ///</summary>
        ///<param name="id">Identifier of the poll</param>
        ///<param name="incrementNumber">Number of the votes</param>
        public override void IncrementAnswerCount(Guid id, int incrementNumber)
        {
            IOdbClass odbClass = GetAnswerById(id) as IOdbClass;
            if (odbClass == null)
            {
                throw new NotSupportedException(string.Format(Messages.NotSupportedType, typeof(Answer).Name));
            }

            Transaction transaction = odbClass.CurrentTransaction;
            if (transaction == null)
            {
                transaction = new Transaction();
                if (odbClass.CurrentState == OdbObjectStates.New)
                {
                    transaction.Create(odbClass, this.odbProvider);
                }
                else
                {
                    transaction.Join(odbClass);
                }
            }

            ((Answer)odbClass).VoteCount += incrementNumber;

            transaction.Commit();
        }

        ///<summary>
        /// Update a answer 
        ///</summary>
        ///<param name="updatedAnswer">Answer to be updated</param>
        public override void UpdateAnswer(IAnswerItem updatedAnswer)
        {
            IOdbClass odbClass = updatedAnswer as IOdbClass;
            if (updatedAnswer == null)
            {
                throw new ArgumentNullException("updateAnswer");
            }

            Transaction transaction = odbClass.CurrentTransaction;
            if (transaction == null)
            {
                transaction = new Transaction();
                if (odbClass.CurrentState == OdbObjectStates.New)
                {
                    transaction.Create(odbClass, this.odbProvider);
                }
                else
                {
                    transaction.Join(odbClass);
                }
            }

            transaction.Commit();
        }
        #endregion

        #region IP Address Maintenance
        ///<summary>
        /// Returns the poll's IP addresses
        ///</summary>
        ///<param name="pollId">Identifier of the poll</param>
        ///<returns>Collection of IP address</returns>
        public override IList<IIpAddressItem> GetIPs(Guid pollId)
        {
            Poll poll = GetPollById(pollId) as Poll;
            if (poll == null)
            {
                throw new NotSupportedException(string.Format(Messages.NotSupportedType, typeof(Poll).Name));
            }

            return new List<IIpAddressItem>(poll.Ips);
        }

        ///<summary>
        /// Returns the IP address, identified by the specified parameters
        ///</summary>
        ///<param name="pollId">Identifier of the poll</param>
        ///<param name="ipAddress">IP address of the user</param>
        ///<returns>IP address object</returns>
        public override IIpAddressItem GetIPAddress(Guid pollId, string ipAddress)
        {
            GetIpAddress ip = new GetIpAddress();
            ip.Provider = this.odbProvider;
            ip.IpAddress = ipAddress;
            ip.PollID = pollId;
            ip.LoadAll();
            // Only the first matching record is returned; when no record matches the poll and
            // address, the result is null.
            if (ip.Count != 0)
            {
                return ip[0];
            }
            return null;
        }

        ///<summary>
        /// Creates a new IP address
        ///</summary>
        ///<returns>New IP address object</returns>
        public override IIpAddressItem CreateIpAddress()
        {
            // The address is not attached to any transaction here; UpdateIpAddress creates it
            // because its state is New.
            IpAddress ip = new IpAddress();
            return ip;
        }

        ///<summary>
        /// Deletes the IP address identified by the specified parameters
        ///</summary>
        ///<param name="pollId">Identifier of the poll</param>
        ///<param name="ipAddress">IP address of the user</param>
        public override void DeleteIPAddress(Guid pollId, string ipAddress)
        {
            IOdbClass odbClass = GetIPAddress(pollId, ipAddress) as IOdbClass;
            if (odbClass == null)
            {
                throw new NotSupportedException(string.Format(Messages.NotSupportedType, ipAddress.GetType().Name));
            }

            Transaction transaction = odbClass.CurrentTransaction;
            if (transaction == null)
            {
                transaction = new Transaction();
            }

            transaction.Delete(odbClass);
            transaction.Commit();
        }

        ///<summary>
        /// Deletes IP addresses identified by the specified parameters
        ///</summary>
        ///<param name="pollId">Identifier of the poll</param>
        public override void DeleteIPAddresses(Guid pollId)
        {
            IOdbClass odbClass = GetPollById(pollId) as IOdbClass;
            if (odbClass == null)
            {
                throw new NotSupportedException(string.Format(Messages.NotSupportedType, typeof(Poll).Name));
            }

            Transaction transaction = odbClass.CurrentTransaction;
            if (transaction == null)
            {
                transaction = new Transaction();
            }

            foreach (IpAddress ip in ((Poll)odbClass).Ips)
            {
                transaction.Join(ip);
                ip.Delete();
            }
            transaction.Commit();
        }

        /// <summary>
        /// Update a IP address
        /// </summary>
        /// <param name="ip">IP address to be updated</param>
        public override void UpdateIpAddress(IIpAddressItem ip)
        {
            IOdbClass odbClass = ip as IOdbClass;
            if (ip == null)
            {
                throw new ArgumentNullException("ip");
            }

            Transaction transaction = odbClass.CurrentTransaction;
            if (transaction == null)
            {
                transaction = new Transaction();
                if (odbClass.CurrentState == OdbObjectStates.New)
                {
                    transaction.Create(odbClass, this.odbProvider);
                }
                else
                {
                    transaction.Join(odbClass);
                }
            }
            transaction.Commit();
        }
        #endregion

        #region Variables maintenance
        public override void SetVariable(string name, string value)
        {
            // A fresh transaction is always used, so setting a variable never commits unrelated
            // pending changes.
            Transaction transaction = new Transaction();

            //load the object
            Variable vars = new Variable();
            vars.Application = this.application;
            vars.Name = name;
            // Variables are keyed by application and name together, so providers configured for
            // different applications keep separate values.
            Variable variable = (Variable)OdbClass.LoadByPrimaryKey(vars, odbProvider, ObDataCache.Current);

            // A missing variable is created from the key object already built; an existing one is
            // joined and updated in place.
            if (variable == null)
            {
                //create
                transaction.Create(variable = vars, this.odbProvider);
            }
            else
            {
                //update
                transaction.Join(variable);
            }

            variable.Value = value;

            transaction.Commit();
        }

        public override string GetVariable(string name)
        {
            //load the object
            Variable vars = new Variable();
            vars.Application = this.application;
            vars.Name = name;
            Variable variable = (Variable)OdbClass.LoadByPrimaryKey(vars, odbProvider, ObDataCache.Current);

            if (variable != null)
            {
                return variable.Value;
            }

            // An unknown variable reads as an empty string rather than null, which Initialize
            // treats as a schema that needs upgrading.
            return string.Empty;
        }
        #endregion

        #region Internal query

        /// <summary>
        /// Typed query over Poll used by GetPolls to add filter conditions and ordering.
        /// </summary>
        internal class PollQuery : Query<Poll>
        {
            public PollQuery() { }
        }
        #endregion
    }
}
