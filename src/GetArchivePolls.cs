/*
 * Runs the stored procedure sf_Polls_GetArchivePolls as a query whose results are Poll objects,
 * matched on an integer Archive value. GetResults builds the query, sets Archive, and calls
 * LoadAll. nn_SaveQueryData forwards Archive when the query data is saved. GetArchivePolls_TB
 * links the designer toolbox entry to this query type.
 */
#pragma warning disable 618
namespace Telerik.Polls.Data {
    



//begin processing ListAttribute
[System.ComponentModel.ToolboxItem(false)]
[Nolics.ORMapper.Base.QueryProcedureAttribute("GetArchivePolls", ProcedureName="sf_Polls_GetArchivePolls" )]
public class GetArchivePolls: Nolics.ORMapper.Base.QueryProcedure<Poll> {
//end processing ListAttribute

    

    
    
/// <summary>
/// Use to access property Archive
/// </summary>
private int _fld__Archive;
    
	public GetArchivePolls() {
	}
    
/// <summary>
/// Use to access property Archive
/// </summary>
[Nolics.ORMapper.Base.IntegerValueAttribute()]
[Nolics.ORMapper.Base.QueryConditionAttribute(Nolics.ORMapper.Base.QueryCondition.EqualsTo, ConditionField="Archive")]

public virtual int Archive{
    get{ return _fld__Archive;}
    set{   
        _fld__Archive= value;    


    }                
}

	protected override void nn_SaveQueryData(Nolics.ORMapper.Base.OdbQuerySerialization serInfo) {
	    base.nn_SaveQueryData(serInfo);
        // Archive is written as both the current and the original value, typed as Int32.
        serInfo.SetValue("Archive", this, Nolics.ORMapper.Base.IntegerValueAttribute.ValueToDS(_fld__Archive), Nolics.ORMapper.Base.IntegerValueAttribute.ValueToDS(_fld__Archive), typeof(System.Int32));
		
	}
	
	
	/// <summary>
	/// Archive is set before LoadAll so the rows load against that value.
	/// </summary>
	public static GetArchivePolls GetResults(int p__Archive){
		GetArchivePolls res=new GetArchivePolls();
        res.Archive=p__Archive;
		res.LoadAll();
		return res;
	}
	
}


//begin processing connection tool annotation
[System.ComponentModel.ToolboxItem(typeof(Nolics.ORMapper.Base.Designer.QueryToolBoxItem))]
public class GetArchivePolls_TB: Nolics.ORMapper.Base.Designer.Query{
    /// <summary>
    /// Tells the designer which query type this toolbox entry stands for.
    /// </summary>
    public override System.Type ActualType() { return typeof(GetArchivePolls);}
}
//end processing connection tool annotation


}
#pragma warning restore 618
