namespace Telerik.Polls.Data
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.ComponentModel;
	using System.Security.Cryptography;
	using Nolics.ORMapper.Base;

	#region Generated Data Classes

	// ************************************************************
	// Class: Answer
	// Generated at 23.07.2010 г. 15:23:39
	// [Dump: False]
	// [Verify: True]
	// [Serialize: False]
	// [WebSchema: OK, POST, GET, SOAP]
	// [Logical delete: None]
	// [Autosaveable: False]
	// Optimistic Currency Control: True
	// Automated Object History Logging: False
	// Cachable Class: False
	// [Realm: Default]
	// ************************************************************
	[NObject(TableName = "sf_Polls_AnswerData")]
	[DataSource]
	public class Answer : IAnswerItem, IOdbClass, IOdbView, INotifyPropertyChanged
	{
		#region Member Data

		// these variables will hold the run-time state of this object instance.
		[NonSerialized] private OdbDataProvider nn_provider = null;	// Provider manager
		[NonSerialized] private ObDataCache nn_cache = null;	// Data Cache
		[NonSerialized] private Transaction nn_transaction = null;	// Transaction Clone or Clone becomes a Transaction
		[NonSerialized] private OdbObjectStates nn_state = 0;	// Current state

		// The fields which hold the data and original data (if needed).
		// The fields are NEVER accessed directly!! Only via their respective properties.
		private Guid _fld__ID;	// ID
		/// <summary>
		/// Each data field is paired with an _org__ copy holding the last committed value. nn_undo
		/// copies _org__ back into _fld__, and nn_committed copies _fld__ into _org__, so any new
		/// field needs both halves plus entries in load, save, undo and commit.
		/// </summary>
		private Guid _org__ID;
		private String _fld__Text;	// Text
		private String _org__Text;
		private Int32 _fld__SortOrder;	// SortOrder
		private Int32 _org__SortOrder;
		private Int32 _fld__VoteCount;	// VoteCount
		private Int32 _org__VoteCount;
		private Int32 _fld__ChartColor;	// ChartColor
		private Int32 _org__ChartColor;
		private Guid _fld__QuestionID;	// Question
		private Guid _org__QuestionID;
		/// <summary>
		/// Cached link to the owning Question. It is resolved lazily from _fld__QuestionID, and is
		/// unresolved whenever that ID changes by assignment, load or undo, so a stale Question is
		/// never returned.
		/// </summary>
		private LinkToValue<Question> _fld__Question;
		#endregion


		#region Construction

		public Answer()
		{
			// The shared helper sets up the run-time state of a new instance, including the link
			// holder in _fld__Question that the Question property dereferences.
			OdbClassHelper.ContructClass(this);
		}

		#endregion

		#region IDataExplorable members

		// ****************************************************************
		// Generator Parts: Method    (#4#)
		// Description: Implements the interface method for this partition
		// Data Usages: Instance|Static= Static
		// Called by : Client
		// Flow       : Interface
		// API: True; Required by: IDataExplorable
		// ****************************************************************
		#region IDataExplorable Methods
		OdbDataProvider IOdbView.Provider
		{
			get
			{
				return nn_provider;
			}
		}

		#endregion
		#endregion

		#region IDataINSQLObject members
		// ****************************************************************
		// Generator Parts: Method    (#4#)
		// Description: Implements the interface method for this partition
		// Data Usages: Instance|Static= Static
		// Called by : Client
		// Flow       : Interface
		// API: True; Required by: IDataINSQLObject
		// ****************************************************************
		#region IDataINSQLObject members
		ObDataCache IOdbView.Cache
		{
			get
			{
				return nn_cache;
			}
		}

		#endregion
		#endregion

		#region IDataObject members
		// ****************************************************************
		// Generator Parts: Method    (#4#)
		// Description: Implements the interface method for this partition
		// Data Usages: Instance|Static= Static
		// Called by : Client
		// Flow       : Interface
		// API: True; Required by: IDataObject
		// ****************************************************************

		#region IDataObject members
		OdbObjectStates IOdbClass.CurrentState
		{
			get
			{
				return nn_state;
			}
		}

		// ****************************************************************
		// Generator Parts: Method    (#4#)
		// Description: Implements the interface method for this partition
		// Data Usages: Instance|Static= Static
		// Called by : Client
		// Flow       : Interface
		// API: True; Required by: IDataObject
		// ****************************************************************

		#region IDataObject members
		Transaction IOdbClass.CurrentTransaction
		{
			get
			{
				return nn_transaction;
			}
		}

		#endregion
		#endregion

		#endregion

		// ************************************************************
		// Start of object persistence - code that handles the data 
		// save and construction
		// ************************************************************


		#region .ctor namespace

		#endregion

		// ****************************************************************
		// Generator Parts: Property
		// Description: Property code partition for a data ID field
		// Notes: Is related to specialized control
		// Flow       : Client <> Property <> Data
		// Predecessor: Client
		// Successor  : Data
		// Client calls this object in single scenarios
		// ****************************************************************

		#region Property ID

		// ----------------------------------------------------------------
		// Description: Property get/set for the data memeber called ID.
		// ----------------------------------------------------------------
		[NControlProperty(NControlPropertyTypes.AllowNull)]
		[GuidValue(AutoGenGUID = true)]
		public virtual Guid ID
		{
			get
			{
				return _fld__ID;
			}
			set
			{
				// ID goes through CheckCPAssign rather than the CheckAssign used by the other
				// fields. The value is stored and the change event raised only if that check
				// returns without throwing.
				OdbClassHelper.CheckCPAssign(this, "ID", _fld__ID, value);
				_fld__ID = value;
				FirePropertyChanged("ID");
			}
		}
		#endregion

		// ****************************************************************
		// Generator Parts: Property
		// Description: Property code partition for a data Text field
		// Notes: Is related to specialized control
		// Flow       : Client <> Property <> Data
		// Predecessor: Client
		// Successor  : Data
		// Client calls this object in single scenarios
		// ****************************************************************

		#region Property Text

		// ----------------------------------------------------------------
		// Description: Property get/set for the data memeber called Text.
		// ----------------------------------------------------------------
		[StringValue(Length = 200)]
		public virtual String Text
		{
			get
			{
				return _fld__Text;
			}
			set
			{
				// The check runs before the field changes, so a rejected assignment leaves the old
				// value and raises no PropertyChanged.
				OdbClassHelper.CheckAssign(this, "Text", _fld__Text, value);
				_fld__Text = value;
				FirePropertyChanged("Text");
			}
		}
		#endregion

		// ****************************************************************
		// Generator Parts: Property
		// Description: Property code partition for a data SortOrder field
		// Notes: Is related to specialized control
		// Flow       : Client <> Property <> Data
		// Predecessor: Client
		// Successor  : Data
		// Client calls this object in single scenarios
		// ****************************************************************

		#region Property SortOrder

		// ----------------------------------------------------------------
		// Description: Property get/set for the data memeber called SortOrder.
		// ----------------------------------------------------------------
		[IntegerValue]
		public virtual Int32 SortOrder
		{
			get
			{
				return _fld__SortOrder;
			}
			set
			{
				OdbClassHelper.CheckAssign(this, "SortOrder", _fld__SortOrder, value);
				_fld__SortOrder = value;
				FirePropertyChanged("SortOrder");
			}
		}
		#endregion

		// ****************************************************************
		// Generator Parts: Property
		// Description: Property code partition for a data VoteCount field
		// Notes: Is related to specialized control
		// Flow       : Client <> Property <> Data
		// Predecessor: Client
		// Successor  : Data
		// Client calls this object in single scenarios
		// ****************************************************************

		#region Property VoteCount

		// ----------------------------------------------------------------
		// Description: Property get/set for the data memeber called VoteCount.
		// ----------------------------------------------------------------
		[IntegerValue]
		public virtual Int32 VoteCount
		{
			get
			{
				return _fld__VoteCount;
			}
			set
			{
				// VoteCount is stored as given with no range check. Percentage sums these values
				// across all answers of the question, so negative counts would skew every
				// sibling's share.
				OdbClassHelper.CheckAssign(this, "VoteCount", _fld__VoteCount, value);
				_fld__VoteCount = value;
				FirePropertyChanged("VoteCount");
			}
		}
		#endregion

		// ****************************************************************
		// Generator Parts: Property
		// Description: Property code partition for a data ChartColor field
		// Notes: Is related to specialized control
		// Flow       : Client <> Property <> Data
		// Predecessor: Client
		// Successor  : Data
		// Client calls this object in single scenarios
		// ****************************************************************

		#region Property ChartColor

		// ----------------------------------------------------------------
		// Description: Property get/set for the data memeber called ChartColor.
		// ----------------------------------------------------------------
		[IntegerValue]
		public virtual Int32 ChartColor
		{
			get
			{
				return _fld__ChartColor;
			}
			set
			{
				OdbClassHelper.CheckAssign(this, "ChartColor", _fld__ChartColor, value);
				_fld__ChartColor = value;
				FirePropertyChanged("ChartColor");
			}
		}
		#endregion

		// ****************************************************************
		// Generator Parts: LinkToValue
		// Description: Property code partition for a LinkTo field
		// Notes: Is related to specialized control
		// Direct LinkTo
		// Flow       : Client <> Property <> Data
		// Predecessor: Client
		// Successor  : Data
		// Client calls this object in single scenarios
		// ****************************************************************

		#region Property QuestionID

		// ----------------------------------------------------------------
		// Description: Property get/set for the data memeber called QuestionID.
		// ----------------------------------------------------------------
		[GuidValue]
		public virtual Guid QuestionID
		{
			get
			{
				return _fld__QuestionID;
			}
			set
			{
				// The order matters: store the ID, notify, drop the cached Question, then refresh
				// the foreign key. If the link were not unresolved, the Question getter could keep
				// returning the previous question.
				OdbClassHelper.CheckAssign(this, "QuestionID", _fld__QuestionID, value);
				_fld__QuestionID = value;
				FirePropertyChanged("QuestionID");
				_fld__Question.Unresolve();		// Force reload of linked object on next get
				// Lets the helper rebuild the FK__Question dependency from the new ID. An empty
				// Guid becomes a DBNull key in nn_GetForeignKey.
				OdbClassHelper.UpdateFK(this, typeof(FK__Question));
			}
		}

		// ----------------------------------------------------------------
		// Description: Property get/set of link object property.
		// ----------------------------------------------------------------
		[LinkTo(LinkFields = "QuestionID", Indexed=true, Constraint = ConstraintModes.Default)]
		public virtual Question Question
		{
			get
			{
				// An empty Guid means "no question", so the link resolves to null instead of
				// querying by a zero key.
				if(_fld__QuestionID == new Guid())
					_fld__Question.ResolveNull();
				else
					_fld__Question.Resolve(new Question.PrimaryKey(((IOdbView)this).Provider, _fld__QuestionID), this);
				return _fld__Question.Value;
			}
			set
			{
				OdbClassHelper.CheckLinkAssign(this, "Question",  _fld__Question, value);
				// A null Question is stored as the empty Guid, which the getter and the key
				// builders treat as no link. Both branches go through QuestionID, so the unresolve
				// and FK update always happen.
				if(value == null)
					this.QuestionID = new Guid();
				else
				{
					// Question's primary key has a single Guid column. Only the first key value is
					// used, and it must be a Guid, or the cast throws.
					object[] key = ((IOdbClass)value).GetPrimaryKey().Keys();
					this.QuestionID = (Guid)key[0];
				}
			}
		}
		#endregion




		// ************************************************************
		// Beginning of class specific members
		// ************************************************************

		#region Class Specific Members

		IQuestionItem IAnswerItem.Question
		{
			get { return this.Question; }
		}

		/// <summary>
		/// Share of this answer among all answers of its question, in percent, from 0 to 100. For
		/// example, votes 3, 1 and 0 give this answer (3) 3 / 4 * 100 = 75. Each call reloads and
		/// sums the sibling answers, so the value is not cached. It throws if Question is null,
		/// that is, when QuestionID is empty.
		/// </summary>
		public double Percentage
		{
			get 
			{
				int votes = 0;
				// The sibling list includes this answer. If the stored sibling holds a different
				// VoteCount than this unsaved instance, the shares may not total 100.
				foreach (Answer answer in this.Question.Answers)
				{
					// The int sum can overflow if vote counts are very large.
					votes += answer.VoteCount;
				}

				// With no votes cast, every answer reports 0 instead of dividing by zero and
				// getting NaN.
				if (votes == 0)
					return 0;

				// Both operands are cast to double before dividing. Integer division would
				// truncate every share below 100 to 0, for example 3 / 4 = 0.
				return ((double)this.VoteCount / (double)votes) * 100;
			}
		}

		#endregion


		// ************************************************************
		// Beginning of property data binding constructs: events, event
		// firing methods, etc.
		// ************************************************************
		#region Data Binding Constructs
		/// <summary>
		/// Notifies clients that a property value has changed.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Fires off an event that a property value has changed.
		/// </summary>
		/// <param name="propertyName">The name of the property that has changed.</param>
		public virtual void FirePropertyChanged(String propertyName)
		{
			// The helper raises the event and receives the handler even when it is null, meaning
			// nobody is subscribed.
			OdbClassHelper.PropertyChanged(PropertyChanged, this, propertyName);
		}
		#endregion

		// ************************************************************
		// Methods for data providers
		// ************************************************************
		#region Data Provider Info

		#region IDataExplorable members
		// ****************************************************************
		// Generator Parts: Method    (#19#)
		// Description: Get a primary key instance for this DataObject. No
		// database instance required.
		// Notes: Is related to access layer
		// Data Usages: Instance|Static= Static
		// Called by : Data access layer
		// Flow       : Data <> Data Access
		// Predecessor: Data Access
		// Successor  : Data
		// Data provider calls this object in single scenarios
		//
		// API: True; Required by: IDataExplorable
		// ****************************************************************
		#region IOdbClass Methods
		ObKey IOdbClass.GetPrimaryKey()
		{
			// An unsaved answer with an empty ID gets a DBNull key, so all unsaved answers share
			// the same null key and are not told apart by their ID.
			if(_fld__ID == new Guid())
				return new Answer.PrimaryKey(nn_provider, DBNull.Value);

			return new Answer.PrimaryKey(nn_provider, this._fld__ID);
		}

		#endregion
		#endregion

		#region IDataExplorable members
		// ****************************************************************
		// Generator Parts: Method    (#7#)
		// Description: In sertvice and data layer variation. Called by data
		// provider to tell us to load our data from a serialization object.
		// Data Usages: Instance|Static= Static
		// Called by : Data provider
		// Flow       : Data <> Data provider
		// Predecessor: Data provider
		// Successor  : Data
		// Data provider calls this object in single scenarios
		// API: True; Required by: IDataExplorable
		// ****************************************************************
		#region IOdbView Methods
		IOdbView IOdbView.LoadDSData(OdbSerializationLoad serInfo)
		{
			// Loading is wrapped by the helper: Begin, then field copy, then End. EndLoadClass
			// sets state, transaction, provider and cache, and it returns the instance to use.
			// Callers must use that returned view.
			OdbClassHelper.BeginLoadClass(this, serInfo);
			this.nn_LoadDSData(serInfo);
			return OdbClassHelper.EndLoadClass(this, serInfo, ref nn_state, ref nn_transaction, ref nn_provider, ref nn_cache);
		}

		#endregion
		#endregion


				
		// ***********************************************************
		// Method Name: Load
		// Purpose: Performs the heavy work of loading object DsOb_Answer.
		// Data Usages: Instance|Static= Static
		// ***********************************************************
		protected virtual void nn_LoadDSData(OdbSerializationLoad serInfo)
		{
			this._fld__ID = GuidValueAttribute.ValueFromDS(serInfo.GetValue("ID", false));
			// The serialized data carries both current and original values, with the second
			// argument true for the original. This keeps the undo baseline after a round trip.
			this._org__ID = GuidValueAttribute.ValueFromDS(serInfo.GetValue("ID", true));
			this._fld__Text = (String)serInfo.GetValue("Text", false);
			this._org__Text = (String)serInfo.GetValue("Text", true);
			this._fld__SortOrder = IntegerValueAttribute.ValueFromDS(serInfo.GetValue("SortOrder", false));
			this._org__SortOrder = IntegerValueAttribute.ValueFromDS(serInfo.GetValue("SortOrder", true));
			this._fld__VoteCount = IntegerValueAttribute.ValueFromDS(serInfo.GetValue("VoteCount", false));
			this._org__VoteCount = IntegerValueAttribute.ValueFromDS(serInfo.GetValue("VoteCount", true));
			this._fld__ChartColor = IntegerValueAttribute.ValueFromDS(serInfo.GetValue("ChartColor", false));
			this._org__ChartColor = IntegerValueAttribute.ValueFromDS(serInfo.GetValue("ChartColor", true));
			this._fld__QuestionID = GuidValueAttribute.ValueFromDS(serInfo.GetValue("QuestionID", false));
			this._org__QuestionID = GuidValueAttribute.ValueFromDS(serInfo.GetValue("QuestionID", true));
			// The loaded QuestionID may differ from the one behind any cached link, so the link is
			// resolved again on next access.
			_fld__Question.Unresolve();
		}

		#region IDataExplorable members
		// ****************************************************************
		// Generator Parts: Method    (#8#)
		// Description: When load group is used, method called to allow loading
		// external links.
		// Data Usages: Instance|Static= Static
		// Called by : Data Loader
		// Flow       : Data <> Data provider
		// Predecessor: Data Loader
		// Successor  : Data
		// Data provider calls this object in single scenarios
		// API: True; Required by: IDataExplorable
		// ****************************************************************
		#region IOdbView Methods
		void IOdbView.LoadedDSData(
			GroupLoader loader)
		{
			this.nn_LoadedDSData(loader);
		}

		#endregion
		#endregion

		protected virtual void nn_LoadedDSData(GroupLoader loader)
		{
			// Inside a group load, the question is fetched now so callers iterating many answers
			// avoid one load per answer. This goes through the getter, so an empty QuestionID
			// preloads null.
			if(LinkToAttribute.LoadedInGroup(loader, null))
				LinkToAttribute.PreloadLink(this.Question);
		}



		// ***********************************************************
		// Method Name: Save
		// Purpose: saves a class into a serialization object
		// Data Usages: Instance|Static= Static
		// Called by : Data provider
		// Flow       : Data <> Data provider
		// Predecessor: Data provider
		// Successor  : Data
		// Data provider calls this object in single scenarios
		// ***********************************************************
		#region IDataExplorable members
		void IOdbView.SaveDSData(OdbSerializationSave serInfo)
		{
			// The helper writes class-level data before the fields are written.
			OdbClassHelper.SaveClass(this, serInfo);
			this.nn_SaveDSData(serInfo);
		}

		#endregion
		protected virtual void nn_SaveDSData(OdbSerializationSave serInfo)
		{
			// Each field is written with its current and original value, which the mapper can use
			// for optimistic concurrency checks. Field names must match the ones read in
			// nn_LoadDSData.
			serInfo.SetValue("ID", this, GuidValueAttribute.ValueToDS(_fld__ID), GuidValueAttribute.ValueToDS(_org__ID), typeof(Guid));
			serInfo.SetValue("Text", this, _fld__Text, _org__Text, typeof(String));
			serInfo.SetValue("SortOrder", this, IntegerValueAttribute.ValueToDS(_fld__SortOrder), IntegerValueAttribute.ValueToDS(_org__SortOrder), typeof(Int32));
			serInfo.SetValue("VoteCount", this, IntegerValueAttribute.ValueToDS(_fld__VoteCount), IntegerValueAttribute.ValueToDS(_org__VoteCount), typeof(Int32));
			serInfo.SetValue("ChartColor", this, IntegerValueAttribute.ValueToDS(_fld__ChartColor), IntegerValueAttribute.ValueToDS(_org__ChartColor), typeof(Int32));
			serInfo.SetValue("QuestionID", this, GuidValueAttribute.ValueToDS(_fld__QuestionID), GuidValueAttribute.ValueToDS(_org__QuestionID), typeof(Guid));
		}




		// ***********************************************************
		// Method Name: Create
		// Purpose: Handles the tricky part od creating a new database
		// instance outside the store procedure.
		// Data Usages: Instance|Static= Static
		// ***********************************************************

		#region IDataExplorable members
		// ****************************************************************
		// Generator Parts: Method    (#13#)
		// Description: Create method Responsible to invoke the Create member
		// function in the access layer
		// Notes: Is related to access layer
		// Data Usages: Instance|Static= Static
		// Called by : Client
		// Flow       : Data <> Data Access
		// Predecessor: Client
		// Successor  : Data Access
		// API: True; Required by: IDataExplorable
		// ****************************************************************
		#region IOdbClass Methods
		public virtual void Create(Transaction tran, OdbDataProvider provider, ObDataCache cache)
		{
			// A new answer gets its ID here, unless the caller assigned one earlier, so the ID is
			// fixed before the row is created.
			if(this._fld__ID == new Guid())
				this._fld__ID = Guid.NewGuid();
			// The current values become the committed baseline before CreateClass runs, so a later
			// undo returns to the created state, not to defaults.
			this.nn_committed();
			OdbClassHelper.CreateClass(this, tran, provider, cache, ref nn_state, ref nn_provider, ref nn_cache);
		}

		#endregion

		#endregion

		#region IDataExplorable members
		// ****************************************************************
		// Generator Parts: Method    (#22#)
		// Description: Invoked from transaction undo for object where deleted
		// Data Usages: Instance|Static= Static
		// Called by : Transaction management
		// Flow       : Data <> Data Access
		// Predecessor: The transaction object
		// Successor  : Data
		// API: True; Required by: IDataExplorable
		// ****************************************************************
		#region IOdbClass Methods
		void IOdbClass.Undelete()
		{
			OdbClassHelper.UndeleteClass(this, ref nn_state);
		}

		#endregion
		#endregion





		#region IDataINSQLObject members
		// ****************************************************************
		// Generator Parts: Method    (#11#)
		// Description: Attach to an already existing database view. This may be
		// used when the generated access layer loads an object that was created
		// by the client.
		// Data Usages: Instance|Static= Static
		// Called by : Access layer in both Client and Service
		// Flow       : Data <> Data Access
		// Predecessor: Call is initiated by an external method
		// Successor  : Data
		// API: True; Required by: IDataINSQLObject
		// ****************************************************************
		#region IOdbView Methods
		void IOdbView.Attach(OdbDataProvider provider, ObDataCache cache)
		{
			OdbClassHelper.AttachProvider(this, provider, cache, ref nn_state, ref nn_provider, ref nn_cache);
		}

		#endregion

		#endregion


		#region IDataObject members
		// ****************************************************************
		// Generator Parts: Method    (#10#)
		// Description: Delete method for the member called Delete In this method
		// some work might be done before the delete if the delete occured from
		// within the DO object
		// Notes: Is related to access layer
		// Data Usages: Instance|Static= Static
		// Called by : Access layer & user
		// Flow       : Data <> Data Access
		// Predecessor: Called by an external cause
		// Successor  : Data
		// API: True; Required by: IDataObject
		// ****************************************************************
		#region IOdbClass Methods
		public virtual void Delete()
		{
			// This hook runs before the helper changes the state, so overrides still see the live
			// object. It is empty here.
			this.nn_DeleteObject();
			OdbClassHelper.DeleteClass(this, ref nn_state);
		}

		#endregion
		#endregion
		protected virtual void nn_DeleteObject()
		{
		}





		// ***********************************************************
		// Method Name: BeginCommit
		// Purpose: Verifies the object data before the commit.
		// Data Usages: Instance|Static= Static
		// ***********************************************************

		#region IDataExplorable members
		// ****************************************************************
		// Generator Parts: Method    (#12#)
		// Description: Verifies the object data before the transaction commits.
		// Data Usages: Instance|Static= Static
		// Called by : Access layer, transaction management
		// Flow       : Data <> Data Access
		// Predecessor: Call is initiated by an external method
		// Successor  : Data
		// API: True; Required by: IDataExplorable
		// ****************************************************************
		#region IOdbClass Methods
		void IOdbClass.BeginCommit()
		{
			// The helper runs its generic checks first, then this class checks its own fields.
			OdbClassHelper.VerifyClass(this);
			this.nn_verifyData();
		}

		#endregion

		#endregion
		// ***********************************************************
		// Method Name: verifyData
		// Purpose: Verifies fields on update
		// Data Usages: Instance|Static= Static
		// ***********************************************************
		protected virtual void nn_verifyData()
		{
			// Matches the 200-character column declared on Text. A null Text passes, while text of
			// 201 characters fails the commit with LengthException.
			if(this.Text != null && this.Text.Length > 200)
				throw new LengthException("Text", 200);
		}



		// ***********************************************************
		// Method Name: Join
		// Purpose: Joins the object with a given transaction
		// Data Usages: Instance|Static= Static
		// ***********************************************************

		#region IDataExplorable members
		// ****************************************************************
		// Generator Parts: Method    (#14#)
		// Description: Join undertake tasks to perform a join with a transaction
		// Data Usages: Instance|Static= Static
		// Called by : Transaction management
		// Flow       : Transaction Manager <> Data
		// Predecessor: Called by an external cause
		// Successor  : Data
		// API: True; Required by: IDataExplorable
		// ****************************************************************
		#region IOdbClass Methods
		void IOdbClass.Join(Transaction tran)
		{
			OdbClassHelper.JoinTransaction(this, tran, ref nn_transaction, ref nn_state);
		}

		#endregion
		#endregion



		// ***********************************************************
		// Method Name: Leave
		// Purpose: Leaves the transaction
		// Data Usages: Instance|Static= Static
		// ***********************************************************

		#region IDataExplorable members
		void IOdbClass.Leave(
			Transaction tran, 
			bool undo)
		{
			// The transaction is detached first. Then, on rollback, fields go back to _org__. On
			// commit, _org__ takes the new values.
			OdbClassHelper.LeaveTransaction(this, tran, undo, ref nn_transaction, ref nn_state);
			if(undo)
				this.nn_undo();
			else
				this.nn_committed();

		}

		#endregion
		protected virtual void nn_undo()
		{
			// The ID is restored too, so a rolled-back Create gets the ID it had before, even if
			// Create generated it.
			this._fld__ID = this._org__ID;
			this._fld__Text = this._org__Text;
			this._fld__SortOrder = this._org__SortOrder;
			this._fld__VoteCount = this._org__VoteCount;
			this._fld__ChartColor = this._org__ChartColor;
			this._fld__QuestionID = this._org__QuestionID;
			// The restored QuestionID may name a different question, so the cached link must be
			// dropped.
			_fld__Question.Unresolve();
		}

		protected virtual void nn_committed()
		{
			// No link unresolve is needed here: the current values stay the same and only the
			// baseline moves.
			this._org__ID = this._fld__ID;
			this._org__Text = this._fld__Text;
			this._org__SortOrder = this._fld__SortOrder;
			this._org__VoteCount = this._fld__VoteCount;
			this._org__ChartColor = this._fld__ChartColor;
			this._org__QuestionID = this._fld__QuestionID;
		}


		#region Data Loader Interface

		#region IDataExplorable members
		// ****************************************************************
		// Generator Parts: Method    (#7#)
		// Description: Create data dependencies based on foreign keys
		// Data Usages: Instance|Static= Static
		// ****************************************************************
		#region IOdbClass Methods
		ObKey IOdbClass.GetForeignKey(int index)
		{
			return nn_GetForeignKey(index);
		}

		#endregion
		#endregion
		#region IDataExplorable members
		// ****************************************************************
		// Generator Parts: Method    (#8#)
		// Description: Create data dependencies based on foreign keys
		// Data Usages: Instance|Static= Static
		// ****************************************************************
		#region IOdbClass Methods
		ObKey IOdbClass.GetForeignKey(Type keyType)
		{
			return nn_GetForeignKey(keyType);
		}

		#endregion
		#endregion
		protected virtual ObKey nn_GetForeignKey(int index)
		{
			// Index 0 is the only foreign key, the one to Question. Any other index returns null.
			if(index == 0)
			{
				if(this._fld__QuestionID == new Guid())
					return new FK__Question(((IOdbView)this).Provider, DBNull.Value);
				return new FK__Question(((IOdbView)this).Provider, this._fld__QuestionID);
			}
			return null;
		}

		protected virtual ObKey nn_GetForeignKey(Type keyType)
		{
			// Same key as nn_GetForeignKey(int), selected by type. Keep the two overloads in step
			// if links are added.
			if(keyType == typeof(FK__Question))
			{
				if(this._fld__QuestionID == new Guid())
					return new FK__Question(((IOdbView)this).Provider, DBNull.Value);
				return new FK__Question(((IOdbView)this).Provider, this._fld__QuestionID);
			}
			return null;
		}

		#endregion

		#endregion


		// ****************************************************************
		// Generator Parts: Class
		// Description: Defines a primary key class that uniquely identifies an
		// object.
		// Notes: Is related to access layer
		// Data Usages: Instance|Static= Static
		// ****************************************************************
		#region ObKey Class PrimaryKey

		public class PrimaryKey  : ObKey
		{
			#region Key Fields


			// -------------------------------------------------
			// Fields that represent the primary key - private!!
			// -------------------------------------------------
			private Guid f__ID;	// ID
			#endregion

			#region Constructors
			// -----------------------------------------------------
			// Constructor by key field values
			// -----------------------------------------------------
			public PrimaryKey(OdbDataProvider _provider, Guid p__ID)
				: base(_provider)
			{
				f__ID = p__ID;
			}

			// -----------------------------------------------------
			// Constructor by another key
			// -----------------------------------------------------
			public PrimaryKey(ObKey key)
				: base(key) 
			{
				// The source key must hold a single Guid as its first value, or the cast throws.
				object[] keys = key.Keys();
				f__ID = (Guid)keys[0];
			}

			// -----------------------------------------------------
			// Constructor by a null value
			// -----------------------------------------------------
			public PrimaryKey(OdbDataProvider _provider, DBNull _null) 
				: base(_provider, _null) 
			{
			}

			#endregion

			#region Implementation

			// -----------------------------------------------------
			// Compares two keys for equals data values
			// -----------------------------------------------------
			protected override bool KeysEqual(ObKey key) 
			{
				// The cast assumes the base class only compares keys of the same type. A key of
				// another type would throw InvalidCastException here.
				PrimaryKey pKey = (PrimaryKey)key;
				return (
					f__ID == pKey.f__ID);
			}

			// -----------------------------------------------------
			// Returns an hashcode of the combination of the internal
			// key fields.
			// -----------------------------------------------------
			protected override int KeysHash() 
			{
				// Built from the ID alone, so it is consistent with KeysEqual.
				int hash = f__ID.GetHashCode();
				return hash;
			}

			// -----------------------------------------------------
			// Returns the key field values in the right order.
			// -----------------------------------------------------
			public override object[] Keys() 
			{
				return new object[] { f__ID };
			}

			#endregion
		}
		#endregion

		#region ObKey Class FK__Question

		/// <summary>
		/// Key of the Question an answer points to. QuestionID setter uses it to refresh the
		/// dependency, and it lets answers be looked up or grouped by question.
		/// </summary>
		public class FK__Question  : ObKey
		{
			#region Key Fields


			// Fields that represent the foreign key - private!!
			private Guid f__QuestionID;	// Question
			#endregion

			#region Constructors
			// -----------------------------------------------------
			// Constructor by key field values
			// -----------------------------------------------------
			public FK__Question(OdbDataProvider _provider, Guid p__QuestionID)
				: base(_provider)
			{
				f__QuestionID = p__QuestionID;
			}

			// -----------------------------------------------------
			// Constructor by another key
			// -----------------------------------------------------
			public FK__Question(ObKey key)
				: base(key) 
			{
				// Built from any single-Guid key, for example the Question's primary key, whose
				// first value is the question ID.
				object[] keys = key.Keys();
				f__QuestionID = (Guid)keys[0];
			}


			// -----------------------------------------------------
			// Constructor by a null value
			// -----------------------------------------------------
			public FK__Question(OdbDataProvider _provider, DBNull _null) 
				: base(_provider, _null) 
			{
			}

			#endregion

			#region Implementation

			// -----------------------------------------------------
			// Compares two keys for equals data values
			// -----------------------------------------------------
			protected override bool KeysEqual(ObKey key) 
			{
				FK__Question pKey = (FK__Question)key;
				return (
					f__QuestionID == pKey.f__QuestionID);
			}

			// -----------------------------------------------------
			// Returns an hashcode of the combination of the internal
			// key fields.
			// -----------------------------------------------------
			protected override int KeysHash() 
			{
				int hash = f__QuestionID.GetHashCode();
				return hash;
			}

			// -----------------------------------------------------
			// Returns the key field values in the right order.
			// -----------------------------------------------------
			public override object[] Keys() 
			{
				return new object[] { f__QuestionID };
			}

			#endregion
		}
		#endregion






	}
	#endregion

}
