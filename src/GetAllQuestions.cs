/*
 * Runs the stored procedure sf_Polls_GetAllQuestions as a query that yields Question objects. Its
 * one parameter is ID, which the attributes bind as an equals-to condition on PollId. GetResults
 * sets ID and loads every row. nn_SaveQueryData writes ID into the query data under "ID".
 */
using Nolics.ORMapper.Base;
using System;
using System.ComponentModel;

namespace Telerik.Polls.Data {
	// QueryProcedure: GetAllQuestions
	[QueryProcedure("GetAllQuestions",ProcedureName="sf_Polls_GetAllQuestions")]
	[ToolboxItem(false)]
	public class GetAllQuestions:QueryProcedure<Question> {
		public GetAllQuestions() {}
		#region fields
		private Guid _fld__ID;

		#endregion
		#region properties
		[QueryCondition(QueryCondition.EqualsTo,ConditionField="PollId")]
		[GuidValue()]
		public virtual Guid ID {
			get {return _fld__ID;}
			set {_fld__ID = value;}
		}
		#endregion
		#region serialization
		protected override void nn_SaveQueryData(OdbQuerySerialization serInfo) {
			base.nn_SaveQueryData(serInfo);
			serInfo.SetValue("ID",this,GuidValueAttribute.ValueToDS(_fld__ID),GuidValueAttribute.ValueToDS(_fld__ID),typeof(Guid));
		}
		#endregion
		#region static query
		/// <summary>
		/// Returns the query object after LoadAll; the loaded Question objects are read from it.
		/// </summary>
		public static GetAllQuestions GetResults(System.Guid p__ID) {
			GetAllQuestions qr = new GetAllQuestions();
			qr.ID = p__ID;
			((QueryBase<Question>)qr).LoadAll();
			return qr;
		}
		#endregion
	}
}
