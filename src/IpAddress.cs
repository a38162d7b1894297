/*
 * Maps one row of the sf_Polls_IPData table onto an object that the mapper loads, saves, verifies
 * and enrolls in transactions; a row holds an address, a vote time and the poll it belongs to.
 * Each column is kept twice, as a current value and as the last committed value. nn_committed
 * copies current into committed and nn_undo copies back, so leaving a transaction either keeps or
 * rolls back edits. PollID and the Poll link stay in step: setting Poll rewrites PollID, and
 * setting PollID unresolves Poll. The nested key classes each wrap a single Guid for identity and
 * foreign-key lookups.
 */
using System;
using System.ComponentModel;
using System.Web.UI.Design;
using System.Windows.Forms;


using System.Security;
using System.Security.Cryptography;
using System.Data;
using System.Data.Sql;
using System.Data.SqlClient;
using Nolics.ORMapper.Base;
using Nolics.ORMapper.Base.Designer;

using Nolics.ORMapper;
using Telerik.DataAccess;
using Telerik.DataAccess.CustomTypes;

namespace Telerik.Polls.Data
{
	[NObjectAttribute( TableName="sf_Polls_IPData" )]
	[DataSourceAttribute()]
	public class IpAddress: IIpAddressItem, IOdbClass, IOdbView, INotifyPropertyChanged
	{
		/// <summary>
		/// Identity key of one row: a single Guid, compared and hashed by that value alone.
		/// </summary>
		public class PrimaryKey: ObKey
		{
			private System.Guid f__ID;
			
			public PrimaryKey( OdbDataProvider _provider, System.Guid p__ID ): base( _provider )
			{
				f__ID = p__ID;
			}

			/// <summary>
			/// Copies from another key whose first Keys() element is a Guid; any other type there
			/// makes the cast throw InvalidCastException.
			/// </summary>
			public PrimaryKey( ObKey key ): base( key )
			{
				object[] keys = key.Keys();
				f__ID = (Guid)keys[0];
			}

			/// <summary>
			/// Stands for a null ID; GetPrimaryKey uses it while ID is still the empty Guid.
			/// </summary>
			public PrimaryKey( OdbDataProvider _provider, System.DBNull _null ): base( _provider, _null )
			{
			}

			protected override bool KeysEqual( ObKey key )
			{
				// Assumes the other key is a PrimaryKey; the cast throws for any other key class.
				return (f__ID == ((PrimaryKey)key).f__ID );
			}

			protected override int KeysHash()
			{
				return f__ID.GetHashCode();
			}

			public override object[] Keys()
			{
				object[] key = new object[1];
				key[0] = f__ID;
				return key;
			}
		}
		
		/// <summary>
		/// Foreign key to the poll, with the same one-Guid layout as PrimaryKey; nn_GetForeignKey
		/// builds it from PollID, or as a null key when PollID is empty.
		/// </summary>
		public class FK__Poll: ObKey
		{
			private System.Guid f__PollID;
			
			public FK__Poll( OdbDataProvider _provider, System.Guid p__PollID ): base( _provider )
			{
				f__PollID = p__PollID;
			}

			public FK__Poll( ObKey key ): base( key )
			{
				object[] keys = key.Keys();
				f__PollID = (Guid)keys[0];
			}

			public FK__Poll( OdbDataProvider _provider, System.DBNull _null ): base( _provider, _null )
			{
			}

			protected override bool KeysEqual( ObKey key )
			{
				return (f__PollID == ((FK__Poll)key).f__PollID );
			}

			protected override int KeysHash()
			{
				return f__PollID.GetHashCode();
			}

			public override object[] Keys()
			{
				object[] key = new object[1];
				key[0] = f__PollID;
				return key;
			}
		}
		
		/// <summary>
		/// Mapper context for this object; the shown code writes these only by passing them by ref
		/// to OdbClassHelper on create, attach, load, delete and transaction join or leave.
		/// </summary>
		private OdbDataProvider nn_provider;
		private ObDataCache nn_cache;
		private Transaction nn_transaction;
		private OdbObjectStates nn_state;
		
		/// <summary>
		/// Each _fld__ field is the current value and its _org__ partner the last committed one;
		/// both go to SaveDSData, and nn_undo restores _fld__ from _org__.
		/// </summary>
		private System.Guid _fld__ID, _org__ID;
		private System.String _fld__Address, _org__Address;
		private System.DateTime _fld__VoteDate, _org__VoteDate;
		private System.Guid _fld__PollID, _org__PollID;
		
		/// <summary>
		/// Cached link to the Poll named by PollID; Unresolve drops it whenever PollID changes,
		/// reloads or is undone, so the next read of Poll looks it up again.
		/// </summary>
		private LinkToValue < Poll > _fld__Poll;
		
		public IpAddress()
		{
			OdbClassHelper.ContructClass( this );
		}
		
		#region IOdbClass Implementation
		
		OdbDataProvider IOdbView.Provider
		{
			get{ return nn_provider; }
		}
		
		ObDataCache IOdbView.Cache
		{
			get{ return nn_cache; }
		}
		
		OdbObjectStates IOdbClass.CurrentState
		{
			get{ return nn_state; }
		}
		
		Transaction IOdbClass.CurrentTransaction
		{
			get{ return nn_transaction; }
		}
		
		#endregion
		
		/// <summary>
		/// Create also fills an empty ID with Guid.NewGuid() before the first save.
		/// </summary>
		[NControlPropertyAttribute( NControlPropertyTypes.PrimaryKey )]
		[GuidValueAttribute( AutoGenGUID=true )]
		public virtual System.Guid ID
		{
			get{ return _fld__ID; }
			set
			{
				OdbClassHelper.CheckCPAssign( this, "ID", _fld__ID, value );
				_fld__ID = value;
				FirePropertyChanged( "ID" );
			}
		}	
		
		/// <summary>
		/// The 41-character limit is enforced again in nn_verifyData before a commit.
		/// </summary>
		[StringValueAttribute( Length=41 )]
		public virtual System.String Address
		{
			get{ return _fld__Address; }
			set
			{
				OdbClassHelper.CheckAssign( this, "Address", _fld__Address, value );
				_fld__Address = value;
				FirePropertyChanged( "Address" );
			}
		}	
		
		[UtcDateTimeValueAttribute()]
		public virtual System.DateTime VoteDate
		{
			get{ return _fld__VoteDate; }
			set
			{
				OdbClassHelper.CheckAssign( this, "VoteDate", _fld__VoteDate, value );
				_fld__VoteDate = value;
				FirePropertyChanged( "VoteDate" );
			}
		}	
		
		[GuidValueAttribute()]
		public virtual System.Guid PollID
		{
			get{ return _fld__PollID; }
			set
			{
				OdbClassHelper.CheckAssign( this, "PollID", _fld__PollID, value );
				_fld__PollID = value;
				FirePropertyChanged( "PollID" );
				// Drops the cached Poll so it resolves against the new PollID, then calls UpdateFK
				// with the FK__Poll key type.
				_fld__Poll.Unresolve();
				OdbClassHelper.UpdateFK(this, typeof(FK__Poll));
			}
		}	
		
		[LinkToAttribute( LinkFields="PollID", Indexed=true, Constraint=ConstraintModes.None )]
		public virtual Poll Poll
		{
			get
			{ 
				// The empty Guid stands for no poll, so the link resolves to null without a
				// lookup; otherwise it resolves through a Poll.PrimaryKey built from PollID.
				if (_fld__PollID == default(Guid)) 
				{
				_fld__Poll.ResolveNull();
				}
				else 
				{
					_fld__Poll.Resolve( new Poll.PrimaryKey( ((IOdbView)this).Provider, _fld__PollID ), this );
				}
				return _fld__Poll.Value;
			}
			set
			{
				OdbClassHelper.CheckLinkAssign( this, "Poll", _fld__Poll, value );
				// Only PollID is written, and its setter unresolves the link, so the next get
				// resolves the assigned poll by key. Null maps to the empty Guid; otherwise the
				// first element of the poll's primary key, cast to Guid, is used.
				if (value == null)
				{
					PollID = default(Guid);
				}
				else 
				{
					object[] keys = ((IOdbClass)value).GetPrimaryKey().Keys();
					PollID = (System.Guid)keys[0];
				}
			}
		}	
		
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Every property setter calls this after storing the new value, with this object as
		/// sender.
		/// </summary>
		public virtual void FirePropertyChanged( string propertyName )
		{
			OdbClassHelper.PropertyChanged( PropertyChanged, this, propertyName );
		}
		
		#region IOdbClass Implementation

		ObKey IOdbClass.GetPrimaryKey()
		{
			// An unset ID, as on a new object before Create, yields a null key rather than a key
			// holding the empty Guid.
			if (_fld__ID == default(Guid))
			{
				return new PrimaryKey( nn_provider, DBNull.Value );
			}
			return new PrimaryKey( nn_provider, _fld__ID );
		}

		IOdbView IOdbView.LoadDSData( OdbSerializationLoad serInfo )
		{
			// Fields are read between BeginLoadClass and EndLoadClass; EndLoadClass receives the
			// context fields by ref, and its result is what this method returns.
			OdbClassHelper.BeginLoadClass( this, serInfo );
			nn_LoadDSData(serInfo);
			return OdbClassHelper.EndLoadClass( this, serInfo, ref nn_state, ref nn_transaction, ref nn_provider, ref nn_cache );
		}

		protected virtual void nn_LoadDSData( OdbSerializationLoad serInfo )
		{
			_fld__ID  = GuidValueAttribute.ValueFromDS( serInfo.GetValue( "ID", false ) );
			// Passing true reads the original value into the _org__ copy.
			_org__ID  = GuidValueAttribute.ValueFromDS( serInfo.GetValue( "ID", true ) );
			_fld__Address  = (System.String)serInfo.GetValue( "Address", false );
			_org__Address  = (System.String)serInfo.GetValue( "Address", true );
			_fld__VoteDate  = UtcDateTimeValueAttribute.ValueFromDS( serInfo.GetValue( "VoteDate", false ) );
			_org__VoteDate  = UtcDateTimeValueAttribute.ValueFromDS( serInfo.GetValue( "VoteDate", true ) );
			_fld__PollID  = GuidValueAttribute.ValueFromDS( serInfo.GetValue( "PollID", false ) );
			_org__PollID  = GuidValueAttribute.ValueFromDS( serInfo.GetValue( "PollID", true ) );
			// PollID may have changed, so any resolved Poll is discarded.
			_fld__Poll.Unresolve();
		}

		void IOdbView.LoadedDSData( GroupLoader loader )
		{
			nn_LoadedDSData( loader );
		}

		protected virtual void nn_LoadedDSData( GroupLoader loader )
		{
			// If LoadedInGroup reports true for this loader, reading Poll resolves the link and
			// the result is handed to PreloadLink.
			if (LinkToAttribute.LoadedInGroup( loader, null ))
			{
				LinkToAttribute.PreloadLink( Poll );
			}
		}

		void IOdbView.SaveDSData( OdbSerializationSave serInfo )
		{
			OdbClassHelper.SaveClass( this, serInfo);
			nn_SaveDSData( serInfo );
		}

		protected virtual void nn_SaveDSData( OdbSerializationSave serInfo )
		{
			serInfo.SetValue( "ID", this, GuidValueAttribute.ValueToDS(_fld__ID), GuidValueAttribute.ValueToDS(_org__ID), typeof(System.Guid) );
			serInfo.SetValue( "Address", this, _fld__Address, _org__Address, typeof(System.String) );
			serInfo.SetValue( "VoteDate", this, UtcDateTimeValueAttribute.ValueToDS(_fld__VoteDate), UtcDateTimeValueAttribute.ValueToDS(_org__VoteDate), typeof(System.DateTime) );
			serInfo.SetValue( "PollID", this, GuidValueAttribute.ValueToDS(_fld__PollID), GuidValueAttribute.ValueToDS(_org__PollID), typeof(System.Guid) );
		}

		public virtual void Create( Transaction tran, OdbDataProvider provider, ObDataCache cache )
		{
			// A new object gets a fresh Guid unless a caller set ID first; nn_committed then makes
			// the current values the committed baseline before CreateClass runs.
			if (_fld__ID == default(Guid))
			{
				_fld__ID = Guid.NewGuid();
			}
			
			nn_committed();
			OdbClassHelper.CreateClass( this, tran, provider, cache, ref nn_state, ref nn_provider, ref nn_cache );
		}

		void IOdbClass.Undelete()
		{
			OdbClassHelper.UndeleteClass( this, ref nn_state );
		}

		void IOdbView.Attach( OdbDataProvider provider, ObDataCache cache )
		{
			OdbClassHelper.AttachProvider( this, provider, cache, ref nn_state, ref nn_provider, ref nn_cache );
		}

		public virtual void Delete()
		{
			nn_DeleteObject();
			OdbClassHelper.DeleteClass( this, ref nn_state );
		}
		
		/// <summary>
		/// Empty hook called before DeleteClass; subclasses can override it.
		/// </summary>
		protected virtual void nn_DeleteObject()
		{
		}

		void IOdbClass.BeginCommit()
		{
			// The helper's checks run first, then nn_verifyData.
			OdbClassHelper.VerifyClass( this );
			nn_verifyData();
		}

		protected virtual void nn_verifyData()
		{
				// A null Address passes; a 42-character Address throws LengthException naming the
				// field and the 41 limit.
				if (Address != null && Address.Length > 41)
				{
				throw new LengthException("Address", 41 );
				}
		}

		void IOdbClass.Join( Transaction tran )
		{
			OdbClassHelper.JoinTransaction( this, tran, ref nn_transaction, ref nn_state );
		}

		void IOdbClass.Leave( Transaction tran, bool undo )
		{
			// The helper updates transaction and state first. On undo the fields are reset to the
			// committed copy; on commit the committed copy moves forward to the current values.
			OdbClassHelper.LeaveTransaction( this, tran, undo, ref nn_transaction, ref nn_state );
			if (undo)
			{
				nn_undo();
			}
			else
			{
				nn_committed();
			}
		}
		
		protected virtual void nn_undo()
		{
			_fld__ID = _org__ID;
			_fld__Address = _org__Address;
			_fld__VoteDate = _org__VoteDate;
			_fld__PollID = _org__PollID;
			// The restored PollID may name a different poll, so the link is unresolved.
			_fld__Poll.Unresolve();
		}
		
		protected virtual void nn_committed()
		{
			_org__ID = _fld__ID;
			_org__Address = _fld__Address;
			_org__VoteDate = _fld__VoteDate;
			_org__PollID = _fld__PollID;
		}
		
		ObKey IOdbClass.GetForeignKey( int index )
		{
			return nn_GetForeignKey(index);
		}
		
		ObKey IOdbClass.GetForeignKey( Type keyType )
		{
			return nn_GetForeignKey(keyType);
		}

		/// <summary>
		/// Index 0 is the only foreign key, and any other index returns null. An empty PollID gives
		/// a null key, matching how GetPrimaryKey treats an empty ID.
		/// </summary>
		protected virtual ObKey nn_GetForeignKey( int index )
		{
			switch (index) 
			{
			case 0:
				if (_fld__PollID == default(Guid))
				{
					return new FK__Poll( ((IOdbView)this).Provider, DBNull.Value );
				}
				return new FK__Poll( ((IOdbView)this).Provider, _fld__PollID );
			default:
				return null;
			}
		}
		
		/// <summary>
		/// Same lookup keyed by class; only FK__Poll is recognised, and any other type returns
		/// null.
		/// </summary>
		protected virtual ObKey nn_GetForeignKey( Type keyType )
		{
			if ( keyType == typeof( FK__Poll ))
			{
				if (_fld__PollID == default(Guid))
				{
					return new FK__Poll( ((IOdbView)this).Provider, DBNull.Value );
				}
				return new FK__Poll( ((IOdbView)this).Provider, _fld__PollID );
			}
			return null;
		}
		
		#endregion
		
	}
}
