/*
 * Runs the stored procedure sf_Polls_Polls as a query with no condition properties, yielding Poll
 * objects. GetResults creates it and calls LoadAll, and Polls_TB maps the designer toolbox entry
 * to this type.
 */
#pragma warning disable 618
namespace Telerik.Polls.Data {
    



//begin processing ListAttribute
[System.ComponentModel.ToolboxItem(false)]
[Nolics.ORMapper.Base.QueryProcedureAttribute("Polls", ProcedureName="sf_Polls_Polls" )]
public class Polls: Nolics.ORMapper.Base.QueryProcedure<Poll> {
//end processing ListAttribute
	public Polls() {
	}
	/// <summary>
	/// Adds no values of its own, so only the base query data is saved.
	/// </summary>
	protected override void nn_SaveQueryData(Nolics.ORMapper.Base.OdbQuerySerialization serInfo) {
	    base.nn_SaveQueryData(serInfo);
		
	}
	
	
	public static Polls GetResults(){
		Polls res=new Polls();
		
		res.LoadAll();
		return res;
	}
	
}


//begin processing connection tool annotation
[System.ComponentModel.ToolboxItem(typeof(Nolics.ORMapper.Base.Designer.QueryToolBoxItem))]
public class Polls_TB: Nolics.ORMapper.Base.Designer.Query{
    /// <summary>
    /// Resolves the toolbox entry to the Polls query type.
    /// </summary>
    public override System.Type ActualType() { return typeof(Polls);}
}
//end processing connection tool annotation


}
#pragma warning restore 618
