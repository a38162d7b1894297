/*
 * Runs the stored procedure sf_Polls_GetAllPolls as a query whose results are Poll objects,
 * filtered by an integer Activated condition. GetResults creates the query, sets Activated, then
 * calls LoadAll. nn_SaveQueryData passes that value on when the query data is saved.
 * GetAllPolls_TB points the designer toolbox entry at this query type.
 */
#pragma warning disable 618
namespace Telerik.Polls.Data {
    



//begin processing ListAttribute
[System.ComponentModel.ToolboxItem(false)]
[Nolics.ORMapper.Base.QueryProcedureAttribute("GetAllPolls", ProcedureName="sf_Polls_GetAllPolls" )]
public class GetAllPolls: Nolics.ORMapper.Base.QueryProcedure<Poll> {
//end processing ListAttribute

    

    
    
/// <summary>
/// Use to access property Activated
/// </summary>
private int _fld__Activated;
    
	public GetAllPolls() {
	}
    
/// <summary>
/// Use to access property Activated
/// </summary>
[Nolics.ORMapper.Base.IntegerValueAttribute()]
[Nolics.ORMapper.Base.QueryConditionAttribute(Nolics.ORMapper.Base.QueryCondition.EqualsTo, ConditionField="Activated",Optional=true )]

public virtual int Activated{
    get{ return _fld__Activated;}
    set{   
        _fld__Activated= value;    


    }                
}

	protected override void nn_SaveQueryData(Nolics.ORMapper.Base.OdbQuerySerialization serInfo) {
	    base.nn_SaveQueryData(serInfo);
        // The same Activated value fills both the current and the original slot, and it is typed
        // as Int32.
        serInfo.SetValue("Activated", this, Nolics.ORMapper.Base.IntegerValueAttribute.ValueToDS(_fld__Activated), Nolics.ORMapper.Base.IntegerValueAttribute.ValueToDS(_fld__Activated), typeof(System.Int32));
		
	}
	
	/// <summary>
	/// Activated is assigned before LoadAll so the condition is set when the rows load. The
	/// returned instance holds the results.
	/// </summary>
	public static GetAllPolls GetResults(int p__Activated){
		GetAllPolls res=new GetAllPolls();
        res.Activated=p__Activated;
		res.LoadAll();
		return res;
	}
	
}


//begin processing connection tool annotation
[System.ComponentModel.ToolboxItem(typeof(Nolics.ORMapper.Base.Designer.QueryToolBoxItem))]
public class GetAllPolls_TB: Nolics.ORMapper.Base.Designer.Query{
    /// <summary>
    /// Maps this toolbox entry to the GetArchivePolls-like query type it stands for, here
    /// GetAllPolls.
    /// </summary>
    public override System.Type ActualType() { return typeof(GetAllPolls);}
}
//end processing connection tool annotation


}
#pragma warning restore 618
