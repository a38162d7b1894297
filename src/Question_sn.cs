/*
 * Holds the mapped columns of a Question row and the hooks the object mapper calls for loading,
 * saving, transactions, verification and keys. Each persisted value has a current _fld__ copy and
 * an original _org__ copy. Setters change only the current copy. nn_committed copies current
 * values to the originals, and nn_undo copies the originals back. The Poll link resolves lazily
 * from PollID. The Answers relation is rebuilt on load and keyed by this question's primary key.
 */
using System;
using System.Data;
using System.Runtime.CompilerServices;
using System.ComponentModel;

using Nolics.ORMapper.Base;

namespace Telerik.Polls.Data {
	public partial class Question:IOdbClass, IOdbView, INotifyPropertyChanged {
		#region ** constructor
		public Question() {
			OdbClassHelper.ContructClass(this);
		}
		#endregion

		#region ** reflection
		OdbDataProvider IOdbView.Provider {
			get {return this.nn_provider;}
		}
		ObDataCache IOdbView.Cache {
			get {return this.nn_cache;}
		}
		OdbObjectStates IOdbClass.CurrentState {	
			get {return this.nn_state;}
		}
		Transaction IOdbClass.CurrentTransaction {	
			get {return this.nn_transaction;}
		}
		#endregion

		#region ** properties
		[NControlProperty(NControlPropertyTypes.Key)]
		[GuidValue(AutoGenGUID=true)]
		public virtual Guid ID	{
			get {return _fld__ID;} 
			set	{
				// ID is checked with CheckCPAssign, while every other setter uses CheckAssign; its
				// attribute marks it as the key control property.
				OdbClassHelper.CheckCPAssign(this,"ID",_fld__ID,value); 
				_fld__ID = value; 
				FirePropertyChanged("ID");
			}
		}
		/// <summary>
		/// The 200-character length declared here is checked again in nn_verifyData before commit.
		/// </summary>
		[StringValue(Length=200)]
		public virtual String Text	{
			get {return _fld__Text;} 
			set	{
				OdbClassHelper.CheckAssign(this,"Text",_fld__Text,value); 
				_fld__Text = value; 
				FirePropertyChanged("Text");
			}
		}
		[IntegerValue()]
		public virtual Int32 SortOrder	{
			get {return _fld__SortOrder;} 
			set	{
				OdbClassHelper.CheckAssign(this,"SortOrder",_fld__SortOrder,value); 
				_fld__SortOrder = value; 
				FirePropertyChanged("SortOrder");
			}
		}
		[EnumValue]
		public virtual QuestionLayout Layout	{
			get {return _fld__Layout;} 
			set	{
				OdbClassHelper.CheckAssign(this,"Layout",_fld__Layout,value); 
				_fld__Layout = value; 
				FirePropertyChanged("Layout");
			}
		}
		[GuidValue()]
		public virtual Guid PollID	{
			get {return _fld__PollID;} 
			set	{
				OdbClassHelper.CheckAssign(this,"PollID",_fld__PollID,value); 
				_fld__PollID = value; 
				FirePropertyChanged("PollID");
				// Changing PollID drops any resolved Poll, so the next Poll read resolves against
				// the new ID; UpdateFK then refreshes the FK__Poll key.
				_fld__Poll.Unresolve();
				OdbClassHelper.UpdateFK(this, typeof(FK__Poll));
			}
		}
		[LinkTo(LinkFields="PollID",Indexed=true)]
		public virtual Poll Poll	{
			get {
				// An empty PollID resolves the link to null. Otherwise the link is resolved from a
				// Poll primary key built from PollID each time the getter runs.
				if (_fld__PollID==Guid.Empty) {_fld__Poll.ResolveNull();}
				else {
					_fld__Poll.Resolve(new Poll.PrimaryKey(((IOdbView)this).Provider,_fld__PollID), this);
				}
				return _fld__Poll.Value;
			} 
			set {
				OdbClassHelper.CheckLinkAssign(this,"Poll",_fld__Poll,value); 
				// Only PollID is stored: null clears it to Guid.Empty, and a poll contributes the
				// first value of its primary key. In both cases the PollID setter unresolves the
				// link.
				if (value==null) {this.PollID = Guid.Empty; return ;}
				Object[] vls = ((IOdbClass)value).GetPrimaryKey().Keys();
				this.PollID = (Guid)vls[0];
			}
		}
		/// <summary>Related objects!</summary>
		[RelationTo(Transient=true,ChildLinkProperty="Question")]
		public virtual Relation__Answers Answers	{
			// The relation is created on first use, and every read calls DoAutoRefresh with this
			// question's key. Answers_static returns the same object without that refresh.
			get {
				if (this._fld__Answers==null) {
					this._fld__Answers = new Relation__Answers(this,"Question",false);
				}
				this._fld__Answers.DoAutoRefresh(new Answer.FK__Question(((IOdbClass)this).GetPrimaryKey()));
				return _fld__Answers;
			}
		}
		/// <summary>
		/// Shares _fld__Answers with Answers but never refreshes it, so its contents are whatever
		/// was last loaded or refreshed.
		/// </summary>
		public virtual Relation__Answers Answers_static {
			get {
				if (this._fld__Answers==null) {
					this._fld__Answers = new Relation__Answers(this,"Question",false);
				}
				return _fld__Answers;
			}
		}
		public class Relation__Answers:Relation<Answer>	{
			public Relation__Answers(IOdbClass parent,string linkProperty, bool fLoaded):base(parent,linkProperty,fLoaded) {}
		}
		#endregion

		#region ** fields data
		/// <summary>
		/// Provider, cache, transaction and state are written only through the ref parameters of
		/// OdbClassHelper calls in this class.
		/// </summary>
		private OdbDataProvider nn_provider;
		private ObDataCache nn_cache;
		private Transaction nn_transaction;
		private OdbObjectStates nn_state;
		private Guid _fld__ID;
		/// <summary>
		/// Each _org__ field holds the value last loaded or committed; nn_undo restores the
		/// matching _fld__ field from it.
		/// </summary>
		private Guid _org__ID;
		private String _fld__Text;
		private String _org__Text;
		private Int32 _fld__SortOrder;
		private Int32 _org__SortOrder;
		private QuestionLayout _fld__Layout;
		private QuestionLayout _org__Layout;
		private Guid _fld__PollID;
		private Guid _org__PollID;
		private LinkToValue<Poll> _fld__Poll;
		private Relation__Answers _fld__Answers;
		#endregion

		#region ** events
		/// <summary>
		/// Add and remove are synchronized; FirePropertyChanged hands this delegate and the
		/// property name to OdbClassHelper.PropertyChanged.
		/// </summary>
		private PropertyChangedEventHandler nn_propertyChanged;
		public event PropertyChangedEventHandler PropertyChanged	{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add	{nn_propertyChanged += value;}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {nn_propertyChanged -= value;}
		}
		public virtual void FirePropertyChanged(String propertyName) {
			OdbClassHelper.PropertyChanged(nn_propertyChanged,this,propertyName);
		}
		#endregion

		#region ** IOdbClass members
		ObKey IOdbClass.GetPrimaryKey() {
			// A question whose ID is still Guid.Empty gets a key holding DBNull instead of an
			// empty Guid.
			if (_fld__ID==Guid.Empty) {
				return new PrimaryKey(nn_provider,DBNull.Value);
			}
			return new PrimaryKey(nn_provider,_fld__ID);
		}
		IOdbView IOdbView.LoadDSData(OdbSerializationLoad serInfo) {
			// Loading is bracketed by BeginLoadClass and EndLoadClass. EndLoadClass sets state,
			// transaction, provider and cache through refs, and its return value becomes the
			// result.
			OdbClassHelper.BeginLoadClass(this,serInfo);
			nn_LoadDSData(serInfo);
			return OdbClassHelper.EndLoadClass(this,serInfo,ref nn_state,ref nn_transaction, ref nn_provider, ref nn_cache);
		}
		protected virtual void nn_LoadDSData(OdbSerializationLoad serInfo){
			// Each column is read twice, with false for the current value and true for the
			// original, filling the _fld__ and _org__ pair.
			_fld__ID = GuidValueAttribute.ValueFromDS(serInfo.GetValue("ID",false));
			_org__ID = GuidValueAttribute.ValueFromDS(serInfo.GetValue("ID",true));
			_fld__Text = (String)serInfo.GetValue("Text",false);
			_org__Text = (String)serInfo.GetValue("Text",true);
			_fld__SortOrder = IntegerValueAttribute.ValueFromDS(serInfo.GetValue("SortOrder",false));
			_org__SortOrder = IntegerValueAttribute.ValueFromDS(serInfo.GetValue("SortOrder",true));
			_fld__Layout = (QuestionLayout)EnumValueAttribute.ValueFromDS(serInfo.GetValue("Layout",false));
			_org__Layout = (QuestionLayout)EnumValueAttribute.ValueFromDS(serInfo.GetValue("Layout",true));
			_fld__PollID = GuidValueAttribute.ValueFromDS(serInfo.GetValue("PollID",false));
			_org__PollID = GuidValueAttribute.ValueFromDS(serInfo.GetValue("PollID",true));
			// link Poll cleanup
			this._fld__Poll.Unresolve();
			// finish initialization
			this._fld__Answers = new Relation__Answers(this,"Question",false);
		}
		void IOdbView.LoadedDSData(GroupLoader loader) {
			nn_LoadedDSData(loader);
		}
		protected virtual void nn_LoadedDSData(GroupLoader loader) {
			// When the group loader includes the link, the Poll is read and preloaded. The Answers
			// relation is always loaded through the loader, keyed by this question's primary key.
			if (LinkToAttribute.LoadedInGroup(loader,null)) {LinkToAttribute.PreloadLink(this.Poll);}
			this.Answers_static.LoadRelation2(loader,new Answer.FK__Question(((IOdbClass)this).GetPrimaryKey()),null);
		}
		void IOdbView.SaveDSData(OdbSerializationSave serInfo) {
			OdbClassHelper.SaveClass(this,serInfo);
			nn_SaveDSData(serInfo);
		}
		protected virtual void nn_SaveDSData(OdbSerializationSave serInfo){
			// Every column is written with both its current and original value. Layout goes out as
			// its int value typed Int32.
			serInfo.SetValue("ID",this,GuidValueAttribute.ValueToDS(_fld__ID),GuidValueAttribute.ValueToDS(_org__ID),typeof(System.Guid));
			serInfo.SetValue("Text",this,_fld__Text,_org__Text,typeof(System.String));
			serInfo.SetValue("SortOrder",this,IntegerValueAttribute.ValueToDS(_fld__SortOrder),IntegerValueAttribute.ValueToDS(_org__SortOrder),typeof(System.Int32));
			serInfo.SetValue("Layout",this,(int)_fld__Layout,(int)_org__Layout,typeof(System.Int32));
			serInfo.SetValue("PollID",this,GuidValueAttribute.ValueToDS(_fld__PollID),GuidValueAttribute.ValueToDS(_org__PollID),typeof(System.Guid));
		}
		public virtual void Create(Transaction tran,OdbDataProvider provider, ObDataCache cache) {
			// An empty ID gets a new GUID. nn_committed then makes the current values the
			// originals before the helper creates the object, so a later undo returns to them.
			if (_fld__ID==Guid.Empty) {
				_fld__ID = Guid.NewGuid();
			}
			nn_committed();
			OdbClassHelper.CreateClass(this,tran,provider,cache,ref nn_state,ref nn_provider,ref nn_cache);
		}
		void IOdbClass.Undelete() {
			OdbClassHelper.UndeleteClass(this,ref nn_state);
		}
		void IOdbView.Attach(OdbDataProvider provider, ObDataCache cache) {
			OdbClassHelper.AttachProvider(this,provider,cache,ref nn_state,ref nn_provider,ref nn_cache);
		}
		public virtual void Delete() {
			// Answers.CheckDelete runs against this question's answers before the question itself
			// is marked deleted.
			this.nn_DeleteObject();
			OdbClassHelper.DeleteClass(this,ref nn_state);
		}
		protected virtual void nn_DeleteObject() {
			this.Answers.CheckDelete(new Answer.FK__Question(((IOdbClass)this).GetPrimaryKey()),"Question");
		}
		void IOdbClass.BeginCommit() {
			// Called when a commit begins: the helper's verification runs first, then the field
			// checks below.
			OdbClassHelper.VerifyClass(this);
			nn_verifyData();
		}
		protected virtual void nn_verifyData() {
			// A Text of 201 characters throws LengthException("Text", 200); a null or
			// 200-character Text passes.
			if (this.Text != null && this.Text.Length > 200) {throw new LengthException("Text",200);}
		}
		void IOdbClass.Join(Transaction tran) {
			OdbClassHelper.JoinTransaction(this,tran,ref nn_transaction,ref nn_state);
		}
		void IOdbClass.Leave(Transaction tran, bool undo) {
			// After leaving the transaction, undo restores the original values and drops the Poll
			// link. Otherwise the current values become the new originals.
			OdbClassHelper.LeaveTransaction(this,tran,undo,ref nn_transaction,ref nn_state);
			if (undo) {
				nn_undo();
			} else {
				nn_committed();
			}
		}
		protected virtual void nn_undo() {
			_fld__ID = _org__ID;
			_fld__Text = _org__Text;
			_fld__SortOrder = _org__SortOrder;
			_fld__Layout = _org__Layout;
			_fld__PollID = _org__PollID;
			// link Poll cleanup
			this._fld__Poll.Unresolve();
		}
		protected virtual void nn_committed() {
			_org__ID = _fld__ID;
			_org__Text = _fld__Text;
			_org__SortOrder = _fld__SortOrder;
			_org__Layout = _fld__Layout;
			_org__PollID = _fld__PollID;
		}
		ObKey IOdbClass.GetForeignKey(Int32 index) {
			return nn_GetForeignKey(index);
		}
		ObKey IOdbClass.GetForeignKey(Type keyType) {
			return nn_GetForeignKey(keyType);
		}
		/// <summary>
		/// Index 0, the Poll link, is the only foreign key; any other index returns null. As in
		/// GetPrimaryKey, an empty PollID becomes a DBNull key.
		/// </summary>
		protected virtual ObKey nn_GetForeignKey(Int32 index) {
			if (index==0) { // link > Poll
				if (_fld__PollID==Guid.Empty) {return new FK__Poll(((IOdbView)this).Provider,DBNull.Value);}
				return new FK__Poll(((IOdbView)this).Provider,_fld__PollID);
			}
			return null;
		}
		/// <summary>
		/// Same result as the index form, chosen by key type; any type other than FK__Poll returns
		/// null.
		/// </summary>
		protected virtual ObKey nn_GetForeignKey(Type keyType) {
			if (keyType==typeof(FK__Poll)) { // link > Poll
				if (_fld__PollID==Guid.Empty) {return new FK__Poll(((IOdbView)this).Provider,DBNull.Value);}
				return new FK__Poll(((IOdbView)this).Provider,_fld__PollID);
			}
			return null;
		}
		#endregion
		#region ** keys
		/// <summary>
		/// A key holding one Guid. Equality and hash use only that Guid, and KeysEqual casts the
		/// other key to PrimaryKey.
		/// </summary>
		public class PrimaryKey:ObKey {
			private Guid f__ID;
			public PrimaryKey(OdbDataProvider _provider,Guid p__ID):base(_provider) {
				f__ID = p__ID;
			}
			/// <summary>
			/// Copies the Guid from the first value of another key's Keys array.
			/// </summary>
			public PrimaryKey(ObKey key):base(key) {
				Object [] vls = key.Keys();
				f__ID = (Guid)vls[0];
			}
			public PrimaryKey(OdbDataProvider _provider,DBNull _null):base(_provider,_null){}
			protected override Boolean KeysEqual(ObKey key) {
				return f__ID == ((PrimaryKey)key).f__ID;
			}
			protected override Int32 KeysHash() {
				return f__ID.GetHashCode();
			}
			public override Object[] Keys() {
				Object []vls = new object [1];
				vls[0] = f__ID;
				return vls;
			}
		}
		/// <summary>
		/// Same shape as PrimaryKey, but holds PollID; nn_GetForeignKey and UpdateFK use it for the
		/// Poll link.
		/// </summary>
		public class FK__Poll:ObKey {
			private Guid f__PollID;
			public FK__Poll(OdbDataProvider _provider,Guid p__PollID):base(_provider) {
				f__PollID = p__PollID;
			}
			public FK__Poll(ObKey key):base(key) {
				Object [] vls = key.Keys();
				f__PollID = (Guid)vls[0];
			}
			public FK__Poll(OdbDataProvider _provider,DBNull _null):base(_provider,_null){}
			protected override Boolean KeysEqual(ObKey key) {
				return f__PollID == ((FK__Poll)key).f__PollID;
			}
			protected override Int32 KeysHash() {
				return f__PollID.GetHashCode();
			}
			public override Object[] Keys() {
				Object []vls = new object [1];
				vls[0] = f__PollID;
				return vls;
			}
		}
		#endregion
	}

}
