/*
 * Keeps one row of sf_Polls_VariableData, holding each of the three columns twice: the current
 * value, and the original value as it stood at the last load, create or commit. Loading fills both
 * copies, a commit copies current over original, and an undo copies original back over current.
 * The nested PrimaryKey identifies a row by Application and Name. The mapper drives the object
 * through its IOdbClass and IOdbView members, and the state, transaction, provider and cache
 * fields are written only through the ref arguments that those members pass to OdbClassHelper.
 */
using System;
using System.ComponentModel;
using Nolics.ORMapper.Base;

namespace Telerik.Polls.Data
{
	/// <summary>
	/// A stored setting of the polls provider, such as the schema version: a value under a name,
	/// kept apart for each application, stored in table sf_Polls_VariableData.
	/// </summary>
	[NObjectAttribute( TableName="sf_Polls_VariableData" )]
	[DataSourceAttribute()]
	public class Variable: IOdbClass, IOdbView, INotifyPropertyChanged
	{
		/// <summary>
		/// Identity key of the application and the name together.
		/// </summary>
		public class PrimaryKey: ObKey
		{
			/// <summary>
			/// The key parts are kept in the order Application, then Name; Keys() and the
			/// ObKey-copying constructor rely on that same order.
			/// </summary>
			private System.String f__Application;
			private System.String f__Name;
			
			public PrimaryKey( OdbDataProvider _provider, System.String p__Application, System.String p__Name ): base( _provider )
			{
				f__Application = p__Application;
				f__Name = p__Name;
			}

			/// <summary>
			/// The key must give at least two values, Application first and then Name, each a
			/// string or null; fewer values or another type throw when indexing or casting.
			/// </summary>
			public PrimaryKey( ObKey key ): base( key )
			{
				object[] keys = key.Keys();
				f__Application = (String)keys[0];
				f__Name = (String)keys[1];
			}

			/// <summary>
			/// This is the null key, which GetPrimaryKey returns while either key part is still
			/// unset.
			/// </summary>
			public PrimaryKey( OdbDataProvider _provider, System.DBNull _null ): base( _provider, _null )
			{
			}

			protected override bool KeysEqual( ObKey key )
			{
				// The key must be a PrimaryKey, or the cast throws; string == compares values, and
				// two nulls count as equal.
				return (f__Application == ((PrimaryKey)key).f__Application && f__Name == ((PrimaryKey)key).f__Name );
			}

			protected override int KeysHash()
			{
				// Joining the parts with "|" means ("a", "b|c") and ("a|b", "c") both hash
				// "a|b|c"; KeysEqual still tells them apart, so only the hash collides.
				return (f__Application + "|" + f__Name).GetHashCode();
			}

			public override object[] Keys()
			{
				object[] key = new object[2];
				key[0] = f__Application;
				key[1] = f__Name;
				return key;
			}
		}
		
		/// <summary>
		/// None of these four fields is assigned here directly; each is set through the ref
		/// arguments handed to OdbClassHelper.
		/// </summary>
		private OdbDataProvider nn_provider;
		private ObDataCache nn_cache;
		private Transaction nn_transaction;
		private OdbObjectStates nn_state;
		
		/// <summary>
		/// In each pair, _fld__ is the current value and _org__ is the value at the last load,
		/// create or commit, which nn_undo restores.
		/// </summary>
		private System.String _fld__Application, _org__Application;
		private System.String _fld__Name, _org__Name;
		private System.String _fld__Value, _org__Value;
		
		public Variable()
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
		
		[StringValueAttribute()]
		public virtual System.String Application
		{
			get{ return _fld__Application; }
			set
			{
				// The check runs before the assignment, so a check that throws leaves the field
				// unchanged and raises no PropertyChanged; the key parts use CheckCPAssign, while
				// Value uses CheckAssign.
				OdbClassHelper.CheckCPAssign( this, "Application", _fld__Application, value );
				_fld__Application = value;
				FirePropertyChanged( "Application" );
			}
		}	
		
		[StringValueAttribute()]
		public virtual System.String Name
		{
			get{ return _fld__Name; }
			set
			{
				OdbClassHelper.CheckCPAssign( this, "Name", _fld__Name, value );
				_fld__Name = value;
				FirePropertyChanged( "Name" );
			}
		}	
		
		[StringValueAttribute()]
		public virtual System.String Value
		{
			get{ return _fld__Value; }
			set
			{
				OdbClassHelper.CheckAssign( this, "Value", _fld__Value, value );
				_fld__Value = value;
				FirePropertyChanged( "Value" );
			}
		}	
		
		public event PropertyChangedEventHandler PropertyChanged;

		public virtual void FirePropertyChanged( string propertyName )
		{
			OdbClassHelper.PropertyChanged( PropertyChanged, this, propertyName );
		}
		
		#region IOdbClass Implementation

		ObKey IOdbClass.GetPrimaryKey()
		{
			// One missing part is enough for a null key; for example, Name "x" with Application
			// null still gives a null key.
			if (_fld__Application == null || _fld__Name == null)
			{
				return new PrimaryKey( nn_provider, DBNull.Value );
			}
			return new PrimaryKey( nn_provider, _fld__Application, _fld__Name );
		}

		IOdbView IOdbView.LoadDSData( OdbSerializationLoad serInfo )
		{
			OdbClassHelper.BeginLoadClass( this, serInfo );
			nn_LoadDSData(serInfo);
			return OdbClassHelper.EndLoadClass( this, serInfo, ref nn_state, ref nn_transaction, ref nn_provider, ref nn_cache );
		}

		protected virtual void nn_LoadDSData( OdbSerializationLoad serInfo )
		{
			// Each column is read twice, once as current (false) and once as original (true), so
			// both copies come from the loaded data.
			_fld__Application  = (System.String)serInfo.GetValue( "Application", false );
			_org__Application  = (System.String)serInfo.GetValue( "Application", true );
			_fld__Name  = (System.String)serInfo.GetValue( "Name", false );
			_org__Name  = (System.String)serInfo.GetValue( "Name", true );
			_fld__Value  = (System.String)serInfo.GetValue( "Value", false );
			_org__Value  = (System.String)serInfo.GetValue( "Value", true );
		}

		void IOdbView.LoadedDSData( GroupLoader loader )
		{
		}

		void IOdbView.SaveDSData( OdbSerializationSave serInfo )
		{
			OdbClassHelper.SaveClass( this, serInfo);
			nn_SaveDSData( serInfo );
		}

		protected virtual void nn_SaveDSData( OdbSerializationSave serInfo )
		{
			// Both copies are written for each column, so whoever reads serInfo can compare
			// current against original.
			serInfo.SetValue( "Application", this, _fld__Application, _org__Application, typeof(System.String) );
			serInfo.SetValue( "Name", this, _fld__Name, _org__Name, typeof(System.String) );
			serInfo.SetValue( "Value", this, _fld__Value, _org__Value, typeof(System.String) );
		}

		public virtual void Create( Transaction tran, OdbDataProvider provider, ObDataCache cache )
		{
			// Current values are copied to the originals first, so values set before Create become
			// the baseline that a later undo returns to, instead of null.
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
			OdbClassHelper.DeleteClass( this, ref nn_state );
		}

		void IOdbClass.BeginCommit()
		{
			OdbClassHelper.VerifyClass( this );
		}

		void IOdbClass.Join( Transaction tran )
		{
			OdbClassHelper.JoinTransaction( this, tran, ref nn_transaction, ref nn_state );
		}

		void IOdbClass.Leave( Transaction tran, bool undo )
		{
			// The helper runs before the field copy, so the fields are restored or committed only
			// after the object has left tran.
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
			// All three fields go back together, which also brings back key values changed since
			// the last commit.
			_fld__Application = _org__Application;
			_fld__Name = _org__Name;
			_fld__Value = _org__Value;
		}
		
		protected virtual void nn_committed()
		{
			_org__Application = _fld__Application;
			_org__Name = _fld__Name;
			_org__Value = _fld__Value;
		}
		
		/// <summary>
		/// A variable links to nothing, so it has no foreign key.
		/// </summary>
		ObKey IOdbClass.GetForeignKey( int index )
		{
			return null;
		}
		
		ObKey IOdbClass.GetForeignKey( Type keyType )
		{
			// As with the index overload, there is no foreign key to return, whatever type is
			// asked for.
			return null;
		}
		
		#endregion
		
	}
}
