#pragma warning disable 618
namespace Telerik.Polls.Data {


/// <summary>
/// Mapped to table sf_Polls_PollData. Each mapped property keeps a pair of fields: _fld__ holds the
/// current value and _org__ the value last loaded or committed. A new mapped property needs both
/// fields and a line in each of nn_LoadDSData, nn_SaveDSData, nn_undo and nn_committed.
/// </summary>
[Nolics.ORMapper.Base.DataSourceAttribute()]
[Nolics.ORMapper.Base.NObjectAttribute(TableName="sf_Polls_PollData")]
public class Poll: Nolics.ORMapper.Base.IOdbClass, Nolics.ORMapper.Base.IOdbView, System.ComponentModel.INotifyPropertyChanged, Nolics.ORMapper.Base.IOdbEventDelete,Nolics.ORMapper.Base.IOdbEventCreate,Nolics.ORMapper.Base.IOdbEventEdit,Nolics.ORMapper.Base.IOdbEventVerify,IPollItem{

    
    
    /// <summary>
    /// The provider, cache, transaction and state fields are written only through the ref arguments
    /// of the helper calls in Create, Undelete, Attach, loading, Join and Leave.
    /// </summary>
    private Nolics.ORMapper.Base.OdbDataProvider nn_provider;
    private Nolics.ORMapper.Base.ObDataCache nn_cache;
    private Nolics.ORMapper.Base.Transaction nn_transaction;
    private Nolics.ORMapper.Base.OdbObjectStates nn_state;
    
/// <summary>
/// Use to access property ID
/// </summary>
private System.Guid _fld__ID;
private System.Guid _org__ID;
    
/// <summary>
/// Use to access property Title
/// </summary>
private string _fld__Title;
private string _org__Title;
    
/// <summary>
/// Use to access property VoterNumber
/// </summary>
private int _fld__VoterNumber;
private int _org__VoterNumber;
    
/// <summary>
/// Use to access property ResultsBoxDisplayCounter
/// </summary>
private int _fld__ResultsBoxDisplayCounter;
private int _org__ResultsBoxDisplayCounter;
    
/// <summary>
/// Use to access property CreationDate
/// </summary>
private System.DateTime _fld__CreationDate;
private System.DateTime _org__CreationDate;
    
/// <summary>
/// Use to access property LastModified
/// </summary>
private System.DateTime _fld__LastModified;
private System.DateTime _org__LastModified;
    
/// <summary>
/// Use to access property Archive
/// </summary>
private bool _fld__Archive;
private bool _org__Archive;
    
/// <summary>
/// Use to access property Activated
/// </summary>
private bool _fld__Activated;
private bool _org__Activated;
    
/// <summary>
/// Use to access property Owner
/// </summary>
private string _fld__Owner;
private string _org__Owner;
    
/// <summary>
/// Use to access property CultureID
/// </summary>
private int _fld__CultureID;
private int _org__CultureID;
    
/// <summary>
/// Use to access property Questions
/// </summary>
private Relation__Questions _fld__Questions;
    
/// <summary>
/// Use to access property Ips
/// </summary>
private Relation__Ips _fld__Ips;

	    public Poll(){
		    Nolics.ORMapper.Base.OdbClassHelper.ContructClass( this);
	    }
        Nolics.ORMapper.Base.OdbDataProvider Nolics.ORMapper.Base.IOdbView.Provider{
            get{
		        return nn_provider;
	        }
        }
        
        Nolics.ORMapper.Base.ObDataCache Nolics.ORMapper.Base.IOdbView.Cache{
            get{
		        return nn_cache;
	        }
        }
        
        Nolics.ORMapper.Base.OdbObjectStates Nolics.ORMapper.Base.IOdbClass.CurrentState{
            get{
		        return nn_state;
	        }
        }
        
        Nolics.ORMapper.Base.Transaction Nolics.ORMapper.Base.IOdbClass.CurrentTransaction{
            get{
		        return nn_transaction;
	        }
        }
    
    
/// <summary>
/// Use to access property ID
/// </summary>
[Nolics.ORMapper.Base.NControlPropertyAttribute( Nolics.ORMapper.Base.NControlPropertyTypes.QueryGrid)]
[Nolics.ORMapper.Base.GuidValueAttribute(AutoGenGUID=true)]

public virtual System.Guid ID{
    get{ return _fld__ID;}
    set{
        //check if property can be assigned
        Nolics.ORMapper.Base.OdbClassHelper.CheckCPAssign(this,"ID",_fld__ID, value);
 
        _fld__ID= value;    
        //fire property changed event
        FirePropertyChanged("ID");


    }                
}

    
/// <summary>
/// Use to access property Title
/// </summary>
[Nolics.ORMapper.Base.StringValueAttribute(Length=200)]

public virtual string Title{
    get{ return _fld__Title;}
    set{
        //check if property can be assigned
        Nolics.ORMapper.Base.OdbClassHelper.CheckAssign(this,"Title",_fld__Title, value);
 
        _fld__Title= value;    
        //fire property changed event
        FirePropertyChanged("Title");


    }                
}

    
/// <summary>
/// Use to access property VoterNumber
/// </summary>
[Nolics.ORMapper.Base.IntegerValueAttribute]

public virtual int VoterNumber{
    get{ return _fld__VoterNumber;}
    set{
        //check if property can be assigned
        Nolics.ORMapper.Base.OdbClassHelper.CheckAssign(this,"VoterNumber",_fld__VoterNumber, value);
 
        _fld__VoterNumber= value;    
        //fire property changed event
        FirePropertyChanged("VoterNumber");


    }                
}

    
/// <summary>
/// Use to access property ResultsBoxDisplayCounter
/// </summary>
[Nolics.ORMapper.Base.IntegerValueAttribute]

public virtual int ResultsBoxDisplayCounter{
    get{ return _fld__ResultsBoxDisplayCounter;}
    set{
        //check if property can be assigned
        Nolics.ORMapper.Base.OdbClassHelper.CheckAssign(this,"ResultsBoxDisplayCounter",_fld__ResultsBoxDisplayCounter, value);
 
        _fld__ResultsBoxDisplayCounter= value;    
        //fire property changed event
        FirePropertyChanged("ResultsBoxDisplayCounter");


    }                
}

    
/// <summary>
/// Use to access property CreationDate
/// </summary>
[Telerik.DataAccess.CustomTypes.UtcDateTimeValueAttribute()]

public virtual System.DateTime CreationDate{
    get{ return _fld__CreationDate;}
    set{
        //check if property can be assigned
        Nolics.ORMapper.Base.OdbClassHelper.CheckAssign(this,"CreationDate",_fld__CreationDate, value);
 
        _fld__CreationDate= value;    
        //fire property changed event
        FirePropertyChanged("CreationDate");


    }                
}

    
/// <summary>
/// Use to access property LastModified
/// </summary>
[Telerik.DataAccess.CustomTypes.UtcDateTimeValueAttribute()]

public virtual System.DateTime LastModified{
    get{ return _fld__LastModified;}
    set{
        //check if property can be assigned
        Nolics.ORMapper.Base.OdbClassHelper.CheckAssign(this,"LastModified",_fld__LastModified, value);
 
        _fld__LastModified= value;    
        //fire property changed event
        FirePropertyChanged("LastModified");


    }                
}

    
/// <summary>
/// Use to access property Archive
/// </summary>
[Nolics.ORMapper.Base.BooleanValueAttribute()]

public virtual bool Archive{
    get{ return _fld__Archive;}
    set{
        //check if property can be assigned
        Nolics.ORMapper.Base.OdbClassHelper.CheckAssign(this,"Archive",_fld__Archive, value);
 
        _fld__Archive= value;    
        //fire property changed event
        FirePropertyChanged("Archive");


    }                
}

    
/// <summary>
/// Use to access property Activated
/// </summary>
[Nolics.ORMapper.Base.BooleanValueAttribute()]

public virtual bool Activated{
    get{ return _fld__Activated;}
    set{
        //check if property can be assigned
        Nolics.ORMapper.Base.OdbClassHelper.CheckAssign(this,"Activated",_fld__Activated, value);
 
        _fld__Activated= value;    
        //fire property changed event
        FirePropertyChanged("Activated");


    }                
}

    
/// <summary>
/// Use to access property Owner
/// </summary>
[Nolics.ORMapper.Base.StringValueAttribute()]

public virtual string Owner{
    get{ return _fld__Owner;}
    set{
        //check if property can be assigned
        Nolics.ORMapper.Base.OdbClassHelper.CheckAssign(this,"Owner",_fld__Owner, value);
 
        _fld__Owner= value;    
        //fire property changed event
        FirePropertyChanged("Owner");


    }                
}

    
/// <summary>
/// Use to access property CultureID
/// </summary>
[Nolics.ORMapper.Base.IntegerValueAttribute]

public virtual int CultureID{
    get{ return _fld__CultureID;}
    set{
        //check if property can be assigned
        Nolics.ORMapper.Base.OdbClassHelper.CheckAssign(this,"CultureID",_fld__CultureID, value);
 
        _fld__CultureID= value;    
        //fire property changed event
        FirePropertyChanged("CultureID");


    }                
}

    
/// <summary>
/// Use to access property Questions
/// </summary>
[Nolics.ORMapper.Base.RelationToAttribute(Transient=true, ChildLinkProperty="Poll")]

public virtual Relation__Questions Questions{
    get{
        if(_fld__Questions==null){
            _fld__Questions=new Relation__Questions(this ,"Poll"	
        ,false );
        }
        // Every read of Questions calls DoAutoRefresh with this poll's key. Questions_static
        // returns the same relation object without that call.
        _fld__Questions.DoAutoRefresh(new Question.FK__Poll(( (Nolics.ORMapper.Base.IOdbClass)(this)).GetPrimaryKey()));    
        return _fld__Questions;
    }
}

/// <summary>
/// Use to access property Questions
/// </summary>
public virtual Relation__Questions Questions_static{
    // Used where no refresh is wanted, such as nn_LoadedDSData, which fills the relation from the
    // group loader.
    get{
        if(_fld__Questions==null){
            _fld__Questions=new Relation__Questions(this ,"Poll"	
        ,false );
        }
        return _fld__Questions;
    }
}
    
/// <summary>
/// Use to access property Ips
/// </summary>
[Nolics.ORMapper.Base.RelationToAttribute(Transient=true, ChildLinkProperty="Poll")]

public virtual Relation__Ips Ips{
    get{
        if(_fld__Ips==null){
            _fld__Ips=new Relation__Ips(this ,"Poll"	
        ,false );
        }
        // As with Questions, each read of Ips refreshes the relation with this poll's key.
        // Ips_static skips the refresh.
        _fld__Ips.DoAutoRefresh(new IpAddress.FK__Poll(( (Nolics.ORMapper.Base.IOdbClass)(this)).GetPrimaryKey()));    
        return _fld__Ips;
    }
}

/// <summary>
/// Use to access property Ips
/// </summary>
public virtual Relation__Ips Ips_static{
    get{
        if(_fld__Ips==null){
            _fld__Ips=new Relation__Ips(this ,"Poll"	
        ,false );
        }
        return _fld__Ips;
    }
}    
	    /// <summary>
        /// Use to access class PrimaryKey
		/// </summary>
	    public class PrimaryKey:Nolics.ORMapper.Base.ObKey{

            private System.Guid f__ID;    
    
            public PrimaryKey(Nolics.ORMapper.Base.OdbDataProvider _provider, System.Guid p__ID):base(_provider){
                f__ID=p__ID;
            }

            public PrimaryKey(Nolics.ORMapper.Base.ObKey key):base(key){
                object[] __key= key.Keys();
                // Expects the first key element to be a Guid; any other type throws
                // InvalidCastException.
                f__ID=(System.Guid)(__key[0]);
            }
		    
            /// <summary>
            /// Null form of the key, used by GetPrimaryKey while ID is still the empty Guid.
            /// </summary>
            public PrimaryKey(Nolics.ORMapper.Base.OdbDataProvider _provider, System.DBNull _null):base(_provider, _null){}

            protected override bool KeysEqual(Nolics.ORMapper.Base.ObKey key){
                return ((f__ID==((PrimaryKey)key).f__ID));
            }

            /// <summary>
            /// Hashes only the ID, matching KeysEqual, so equal keys give equal hashes.
            /// </summary>
            protected override int KeysHash(){
                return f__ID.GetHashCode();
            }
    
            public override object[] Keys(){
                object[] __p;
                __p= new object[1];
                __p[0]=f__ID;
			    return __p;
		    }
	    }
	    /// <summary>
        /// Use to access relation Questions
		/// </summary>
        public class Relation__Questions:Nolics.ORMapper.Base.Relation<Question>{
		    public Relation__Questions(Nolics.ORMapper.Base.IOdbClass parent, string linkProperty, bool fLoaded):base(parent, linkProperty , fLoaded ){
            }
        }	    /// <summary>
        /// Use to access relation Ips
		/// </summary>
        public class Relation__Ips:Nolics.ORMapper.Base.Relation<IpAddress>{
		    public Relation__Ips(Nolics.ORMapper.Base.IOdbClass parent, string linkProperty, bool fLoaded):base(parent, linkProperty , fLoaded ){
            }
        }	    private System.ComponentModel.PropertyChangedEventHandler nn_propertyChanged;



	    /// <summary>
	    /// Synchronized locks the instance for add and remove, so two concurrent subscriptions
	    /// cannot overwrite each other's Combine or Remove result.
	    /// </summary>
	    public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged{
		    
		    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] 	  
		    add{
                nn_propertyChanged=((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Combine(nn_propertyChanged, value)));
            }
		    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		    remove{
                nn_propertyChanged=((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Remove(nn_propertyChanged, value)));
            }

	    }

	    /// <summary>
	    /// Use to notify the object that property was changed
	    /// </summary>
	    /// <param name="propertyName">The name of the property that was changed</param>

	    public virtual void FirePropertyChanged(string propertyName){
		    Nolics.ORMapper.Base.OdbClassHelper.PropertyChanged(nn_propertyChanged, this, propertyName);	
	    }
 
        
        /// <summary>
        /// Use to get primary key value for current object
        /// </summary>
        
        Nolics.ORMapper.Base.ObKey Nolics.ORMapper.Base.IOdbClass.GetPrimaryKey(){
            // An empty Guid means no ID has been assigned yet (Create assigns one), so the key is
            // built as DBNull instead of Guid.Empty.
            if((this._fld__ID==default( System.Guid))){
                return new PrimaryKey(nn_provider, System.DBNull.Value);//new odbKey 
            }
            else{
                return new PrimaryKey(nn_provider ,this._fld__ID);//new odbKey
            }
        
        }
       //loads properties from DataSource 
        Nolics.ORMapper.Base.IOdbView Nolics.ORMapper.Base.IOdbView.LoadDSData(Nolics.ORMapper.Base.OdbSerializationLoad serInfo){
           // The order matters. BeginLoadClass runs first, then the field copy, then EndLoadClass,
           // which fills state, transaction, provider and cache by ref and returns the view the
           // caller gets.
           Nolics.ORMapper.Base.OdbClassHelper.BeginLoadClass(this,  serInfo);
           nn_LoadDSData(serInfo);
           return Nolics.ORMapper.Base.OdbClassHelper.EndLoadClass(this, serInfo, ref nn_state, ref nn_transaction, ref nn_provider, ref nn_cache) ;
        }
    
        /// <summary>
        /// Loads the Current instance from the specified serialization information
        /// </summary>
		/// <param name="serInfo">serialization information</param>

        protected virtual void nn_LoadDSData(Nolics.ORMapper.Base.OdbSerializationLoad serInfo){
            // Each column is read twice: false gives the current value for _fld__ and true the
            // original for _org__, so original values come back along with the current ones.
            this._fld__ID=Nolics.ORMapper.Base.GuidValueAttribute.ValueFromDS(serInfo.GetValue("ID", false));
            this._org__ID=Nolics.ORMapper.Base.GuidValueAttribute.ValueFromDS(serInfo.GetValue("ID", true));
            this._fld__Title=(System.String)serInfo.GetValue("Title", false);
            this._org__Title=(System.String)serInfo.GetValue("Title", true);
            this._fld__VoterNumber=Nolics.ORMapper.Base.IntegerValueAttribute.ValueFromDS(serInfo.GetValue("VoterNumber", false));
            this._org__VoterNumber=Nolics.ORMapper.Base.IntegerValueAttribute.ValueFromDS(serInfo.GetValue("VoterNumber", true));
            this._fld__ResultsBoxDisplayCounter=Nolics.ORMapper.Base.IntegerValueAttribute.ValueFromDS(serInfo.GetValue("ResultsBoxDisplayCounter", false));
            this._org__ResultsBoxDisplayCounter=Nolics.ORMapper.Base.IntegerValueAttribute.ValueFromDS(serInfo.GetValue("ResultsBoxDisplayCounter", true));
            this._fld__CreationDate=Telerik.DataAccess.CustomTypes.UtcDateTimeValueAttribute.ValueFromDS(serInfo.GetValue("CreationDate", false));
            this._org__CreationDate=Telerik.DataAccess.CustomTypes.UtcDateTimeValueAttribute.ValueFromDS(serInfo.GetValue("CreationDate", true));
            this._fld__LastModified=Telerik.DataAccess.CustomTypes.UtcDateTimeValueAttribute.ValueFromDS(serInfo.GetValue("LastModified", false));
            this._org__LastModified=Telerik.DataAccess.CustomTypes.UtcDateTimeValueAttribute.ValueFromDS(serInfo.GetValue("LastModified", true));
            this._fld__Archive=Nolics.ORMapper.Base.BooleanValueAttribute.ValueFromDS(serInfo.GetValue("Archive", false));
            this._org__Archive=Nolics.ORMapper.Base.BooleanValueAttribute.ValueFromDS(serInfo.GetValue("Archive", true));
            this._fld__Activated=Nolics.ORMapper.Base.BooleanValueAttribute.ValueFromDS(serInfo.GetValue("Activated", false));
            this._org__Activated=Nolics.ORMapper.Base.BooleanValueAttribute.ValueFromDS(serInfo.GetValue("Activated", true));
            this._fld__Owner=(System.String)serInfo.GetValue("Owner", false);
            this._org__Owner=(System.String)serInfo.GetValue("Owner", true);
            this._fld__CultureID=Nolics.ORMapper.Base.IntegerValueAttribute.ValueFromDS(serInfo.GetValue("CultureID", false));
            this._org__CultureID=Nolics.ORMapper.Base.IntegerValueAttribute.ValueFromDS(serInfo.GetValue("CultureID", true));
                    // Both relations are recreated unloaded on every load. nn_LoadedDSData fills
                    // them afterwards.
                    this._fld__Questions=new Relation__Questions(this, "Poll"	
                ,false);
                    this._fld__Ips=new Relation__Ips(this, "Poll"	
                ,false);
        }
    



        //loads data from the defined DataGroup


        void Nolics.ORMapper.Base.IOdbView.LoadedDSData(Nolics.ORMapper.Base.GroupLoader loader)
        {
            nn_LoadedDSData( loader);
        }
    
        /// <summary>
        /// Loads Dependend objects using precached values 
        /// passed with serialization information
        /// </summary>
		/// <param name="loader">reader for the serialized data</param>

        protected virtual void nn_LoadedDSData(Nolics.ORMapper.Base.GroupLoader loader)
        {
       
            // The _static accessors keep loading from triggering DoAutoRefresh. The foreign key is
            // built from the ID set in nn_LoadDSData, so that method must run first.
            Questions_static.LoadRelation2( loader, new Question.FK__Poll(((Nolics.ORMapper.Base.IOdbClass)this).GetPrimaryKey()),null);
            Ips_static.LoadRelation2( loader, new IpAddress.FK__Poll(((Nolics.ORMapper.Base.IOdbClass)this).GetPrimaryKey()),null);
        }
	    //write properties from this object to serialization info
	    void Nolics.ORMapper.Base.IOdbView.SaveDSData(Nolics.ORMapper.Base.OdbSerializationSave serInfo)
        {
            Nolics.ORMapper.Base.OdbClassHelper.SaveClass(this, serInfo);
            nn_SaveDSData(serInfo);
        }
        
        protected virtual void nn_SaveDSData(Nolics.ORMapper.Base.OdbSerializationSave serInfo){
            // Counterpart of nn_LoadDSData, writing the current and original value of each column.
            // Booleans go through SaveAsBool instead of ValueToDS. The relations are not written
            // here.
            serInfo.SetValue("ID", this,Nolics.ORMapper.Base.GuidValueAttribute.ValueToDS(_fld__ID), Nolics.ORMapper.Base.GuidValueAttribute.ValueToDS(_org__ID), typeof(System.Guid));
            serInfo.SetValue("Title", this,_fld__Title, _org__Title, typeof(System.String));
            serInfo.SetValue("VoterNumber", this,Nolics.ORMapper.Base.IntegerValueAttribute.ValueToDS(_fld__VoterNumber), Nolics.ORMapper.Base.IntegerValueAttribute.ValueToDS(_org__VoterNumber), typeof(System.Int32));
            serInfo.SetValue("ResultsBoxDisplayCounter", this,Nolics.ORMapper.Base.IntegerValueAttribute.ValueToDS(_fld__ResultsBoxDisplayCounter), Nolics.ORMapper.Base.IntegerValueAttribute.ValueToDS(_org__ResultsBoxDisplayCounter), typeof(System.Int32));
            serInfo.SetValue("CreationDate", this,Telerik.DataAccess.CustomTypes.UtcDateTimeValueAttribute.ValueToDS(_fld__CreationDate), Telerik.DataAccess.CustomTypes.UtcDateTimeValueAttribute.ValueToDS(_org__CreationDate), typeof(System.DateTime));
            serInfo.SetValue("LastModified", this,Telerik.DataAccess.CustomTypes.UtcDateTimeValueAttribute.ValueToDS(_fld__LastModified), Telerik.DataAccess.CustomTypes.UtcDateTimeValueAttribute.ValueToDS(_org__LastModified), typeof(System.DateTime));
            serInfo.SetValue("Archive", this,Nolics.ORMapper.Base.BooleanValueAttribute.SaveAsBool(_fld__Archive), Nolics.ORMapper.Base.BooleanValueAttribute.SaveAsBool(_org__Archive), typeof(System.Boolean));
            serInfo.SetValue("Activated", this,Nolics.ORMapper.Base.BooleanValueAttribute.SaveAsBool(_fld__Activated), Nolics.ORMapper.Base.BooleanValueAttribute.SaveAsBool(_org__Activated), typeof(System.Boolean));
            serInfo.SetValue("Owner", this,_fld__Owner, _org__Owner, typeof(System.String));
            serInfo.SetValue("CultureID", this,Nolics.ORMapper.Base.IntegerValueAttribute.ValueToDS(_fld__CultureID), Nolics.ORMapper.Base.IntegerValueAttribute.ValueToDS(_org__CultureID), typeof(System.Int32));

		}
    





	    public virtual void Create(Nolics.ORMapper.Base.Transaction tran, Nolics.ORMapper.Base.OdbDataProvider provider, Nolics.ORMapper.Base.ObDataCache cache){
            // A caller-set ID is kept; only the empty Guid is replaced by a new one.
            if((_fld__ID==default(System.Guid))){
                _fld__ID=System.Guid.NewGuid();
            }
            
            // settings original values of updatable records
            nn_committed();
		    Nolics.ORMapper.Base.OdbClassHelper.CreateClass(this, tran, provider, cache, ref nn_state, ref nn_provider, ref nn_cache);	
	    }
	    
	    void Nolics.ORMapper.Base.IOdbClass.Undelete(){
		    Nolics.ORMapper.Base.OdbClassHelper.UndeleteClass(this, ref nn_state);
	    }

        //connects the current instance of the object with the specified datasource
	    void Nolics.ORMapper.Base.IOdbView.Attach(Nolics.ORMapper.Base.OdbDataProvider provider, Nolics.ORMapper.Base.ObDataCache cache){
		    Nolics.ORMapper.Base.OdbClassHelper.AttachProvider(this, provider, cache, ref nn_state, ref nn_provider, ref nn_cache);
	    }
	    
        //removes object from the database
        public virtual void Delete(){
            // The child relations are checked before the poll itself is marked deleted.
            nn_DeleteObject();
            Nolics.ORMapper.Base.OdbClassHelper.DeleteClass(this, ref nn_state);
        }
    
        protected virtual void nn_DeleteObject(){
        	// Uses Questions, not Questions_static, so the relation is refreshed before
        	// CheckDelete works on it.
        	this.Questions.CheckDelete( new Question.FK__Poll(((Nolics.ORMapper.Base.IOdbClass)this).GetPrimaryKey()), "Poll");
	    	this.Ips.CheckDelete( new IpAddress.FK__Poll(((Nolics.ORMapper.Base.IOdbClass)this).GetPrimaryKey()), "Poll");
        }
	    
        //verifies object for possible Commit
        
        void Nolics.ORMapper.Base.IOdbClass.BeginCommit(){
            // The mapper's own checks run first, then the class-specific nn_verifyData.
            Nolics.ORMapper.Base.OdbClassHelper.VerifyClass(this);
            nn_verifyData();
        }
        
        /// <summary>
        /// Verifies the Current instance for possible commit
        /// </summary>
        /// <remarks>Virutall method, provide implementation to extend the verification process.</remarks>
        
        protected virtual void nn_verifyData(){    

         		// Mirrors Length=200 on Title. A null title passes, and a 201-character title
         		// throws LengthException before commit.
         		if ((Title != null) && (Title.Length > 200)) 
            		 throw new Nolics.ORMapper.Base.LengthException("Title", 200);
        }

        /// <summary>
        /// join operation joins objects current state to the provided transaction
        /// </summary>
        /// <param name="tran">other transaction</param>

        void Nolics.ORMapper.Base.IOdbClass.Join(Nolics.ORMapper.Base.Transaction tran){
            Nolics.ORMapper.Base.OdbClassHelper.JoinTransaction(this, tran, ref nn_transaction, ref nn_state);
	    }

        //leave transaction and return to describe what changes were saved to the transaction
        
        /// <summary>
        /// leave operation leaves joined transaction
        /// </summary>
        /// <param name="tran">current transaction</param>
        /// <param name="undo">undo flag</param>

        void Nolics.ORMapper.Base.IOdbClass.Leave(Nolics.ORMapper.Base.Transaction tran, bool undo){
            Nolics.ORMapper.Base.OdbClassHelper.LeaveTransaction(this, tran, undo, ref nn_transaction, ref nn_state);
            // Undo copies _org__ back into _fld__. Otherwise the current values become the new
            // originals.
            if(undo)
                nn_undo();
            else
                nn_committed();
        }


        //undoes the objects state
        protected virtual void nn_undo(){
            	this._fld__ID=_org__ID;
                this._fld__Title=_org__Title;
                this._fld__VoterNumber=_org__VoterNumber;
                this._fld__ResultsBoxDisplayCounter=_org__ResultsBoxDisplayCounter;
                this._fld__CreationDate=_org__CreationDate;
                this._fld__LastModified=_org__LastModified;
                this._fld__Archive=_org__Archive;
                this._fld__Activated=_org__Activated;
                this._fld__Owner=_org__Owner;
                this._fld__CultureID=_org__CultureID;
        }

        //copy the original values after an action has been committed
        protected virtual void nn_committed(){
                this._org__ID=_fld__ID;
                this._org__Title=_fld__Title;
                this._org__VoterNumber=_fld__VoterNumber;
                this._org__ResultsBoxDisplayCounter=_fld__ResultsBoxDisplayCounter;
                this._org__CreationDate=_fld__CreationDate;
                this._org__LastModified=_fld__LastModified;
                this._org__Archive=_fld__Archive;
                this._org__Activated=_fld__Activated;
                this._org__Owner=_fld__Owner;
                this._org__CultureID=_fld__CultureID;
        }
        
        /// <summary>
        /// Returns a foreign key object of type indicated by the specified index.
        /// </summary>
        /// <param name="index">Index</param>
        /// <returns>ObKey object</returns>
        
        Nolics.ORMapper.Base.ObKey Nolics.ORMapper.Base.IOdbClass.GetForeignKey(int index){
            return nn_GetForeignKey(index);
        }
    
        /// <summary>
        /// Returns a foreign key object of the specified type.
        /// </summary>
        /// <param name="keyType">operational key</param>
        /// <returns>ObKey object</returns>
        
        Nolics.ORMapper.Base.ObKey Nolics.ORMapper.Base.IOdbClass.GetForeignKey(System.Type keyType){
            return nn_GetForeignKey(keyType);
        }
        
        /// <summary>
        /// Returns a foreign key object of type indicated by the specified index.
        /// </summary>
        /// <param name="index">Index</param>
        /// <returns>ObKey object</returns>
        
        protected virtual Nolics.ORMapper.Base.ObKey nn_GetForeignKey(int index){
            // No foreign key is defined on this class, so every index and every type gives null.
            return null;
        }
        
        /// <summary>
        /// Returns a foreign key object of the specified type.
        /// </summary>
        /// <param name="keyType">operational key</param>
        /// <returns>ObKey object</returns>
        
        protected virtual Nolics.ORMapper.Base.ObKey nn_GetForeignKey(System.Type keyType){
            return null;
        }
        
        /// <summary>
        /// Deletes the current Poll, and cascade deletes all child Questions objects.
        /// </summary>
        public void DeleteObject(){
            // Deletes only the questions; IP addresses are left in place.
            Nolics.ORMapper.Base.Transaction __tran = ((Nolics.ORMapper.Base.IOdbClass)this).CurrentTransaction;
            

            // Reading Questions.Count refreshes the relation, so the copy taken from
            // Questions_static below holds current rows.
            if((this.Questions.Count>0)){
                System.Collections.Generic.List<Telerik.Polls.Data.Question> __qi;
            
                // The questions are copied into a list first, so the loop walks a fixed snapshot
                // while the deletes run.
                __qi = new System.Collections.Generic.List<Telerik.Polls.Data.Question>(this.Questions_static);
                foreach(Telerik.Polls.Data.Question __walk in __qi){
                    
                    // Each question joins the poll's current transaction before Delete, so the
                    // removals commit or roll back with the poll.
                    __tran.Join(__walk);                    
                    __walk.Delete();
                }
            }
        }
        


    /// <summary>
    /// Sum of VoteCount over every answer of every question. For example, two questions whose
    /// answers hold 3 and 5, and 2, give 10. With no questions the total is 0. Each read refreshes
    /// the Questions relation.
    /// </summary>
    public int Votes {
        get {
        
			int totalVotes = 0;
			foreach(Question question in this.Questions)
			{
				foreach(Answer answer in question.Answers)
				{
					totalVotes += answer.VoteCount;
				}				
			}			
            return totalVotes;
        }
    }


        /// <summary>
        /// Zeroes all votes/answers
        /// </summary>
        public void ResetVotes() {
            // Works inside the poll's current transaction and commits nothing here. Each question
            // resets its votes, every IP row is deleted, and VoterNumber drops to 0.
            Nolics.ORMapper.Base.Transaction __tran = ((Nolics.ORMapper.Base.IOdbClass)this).CurrentTransaction;
            foreach(Question _question in Questions){
                __tran.Join(_question);
                _question.ResetVotes();                        
            }

			foreach(IpAddress _ip in Ips)
			{
				__tran.Join(_ip);
				_ip.Delete();
			}

            VoterNumber = 0;
        }

        /// <summary>
        /// Deletes all related IP addresses.
        /// </summary>
        public void DeleteIPAddresses() {
            // Uses a new transaction of its own and commits it at once, apart from any transaction
            // the poll is in. VoterNumber and the answer counts stay unchanged.
            Nolics.ORMapper.Base.Transaction __tran = new Nolics.ORMapper.Base.Transaction();
			foreach(IpAddress _ip in Ips)
			{
				__tran.Join(_ip);
				_ip.Delete();
			}
            __tran.Commit();
        }



        /// <summary>
        /// Zeroes all votes/answers
        /// </summary>
		/// <param name="commit">whether the operation should be committed after execution</param>
        public void ResetVotes(bool commit) {
			// With commit false this is the same as ResetVotes(). With commit true it uses the
			// poll's current transaction, or a new one that the poll joins, and commits it before
			// returning.
			if (commit)
			{
				Nolics.ORMapper.Base.Transaction tran = ((Nolics.ORMapper.Base.IOdbClass)this).CurrentTransaction;
				if (tran == null)
				{
					tran = new Nolics.ORMapper.Base.Transaction();
					tran.Join(this);
				}
				foreach(Question _question in Questions){
					// Joins only questions that are not yet in a transaction. Each question
					// receives the same commit flag.
					if (((Nolics.ORMapper.Base.IOdbClass)_question).CurrentTransaction == null) tran.Join(_question);
					_question.ResetVotes(commit);                        
				}

				// The poll is already in the transaction, so this reset is saved by the commit
				// below.
				this.VoterNumber = 0;

				foreach(IpAddress _ip in Ips)
				{
					tran.Join(_ip);
					_ip.Delete();
				}

				tran.Commit();
			} else
			{
				ResetVotes();
			}
        }

	/// <summary>
	/// Overwrites any creation date, change date or owner already set on the poll. Owner becomes
	/// the current user name from UserManager.
	/// </summary>
	public void CreateObject(Nolics.ORMapper.Base.OdbDataProvider provider) {
			this.CreationDate = System.DateTime.Now;
			this.LastModified = System.DateTime.Now;
			this.Owner = Telerik.Security.UserManager.GetCurrentUserName();
	}



		public void EditObject() {
		}

		/// <summary>
		/// Joins every question to the given transaction so their changes commit with the poll. The
		/// loop condition reads Questions and so refreshes on each pass, while the items come from
		/// Questions_static.
		/// </summary>
		public void EditingObject(Nolics.ORMapper.Base.Transaction transaction) {
			for (int i = 0; i < this.Questions.Count; i++)
				transaction.Join(this.Questions_static[i]);
		}



		/// <summary>
		/// Sets LastModified on every verify, then refreshes the questions and deletes any whose
		/// text is null or empty.
		/// </summary>
		public void VerifyObject() {
			this.LastModified = System.DateTime.Now;

			this.Questions_static.Refresh();
			foreach(Question q in this.Questions_static)
				if (string.IsNullOrEmpty(q.Text))
					q.Delete();
		}

		/// <summary>
		/// Exposes the refreshing Questions relation through the non-generic IPollItem list.
		/// </summary>
		System.Collections.IList IPollItem.Questions {
			get { return this.Questions; }
		}


}
    }
#pragma warning restore 618
