namespace Telerik.Polls.Data 
{
	using System;

	using Nolics.ORMapper.Base;
	#region Generated Query Help Classes

	// ****************************************************************
	// Generator Parts: Class
	// Description: Creates a class instance that holds the Query
	// results definition
	// Notes: Is related to access layer
	// Data Usages: Instance|Static= Static
	// ****************************************************************
	[System.ComponentModel.ToolboxItem(false)]
	[QueryProcedure("GetAllAnswers", ProcedureName="sf_Polls_GetAllAnswers")]
	public class GetAllAnswers : QueryProcedure<Answer>
	{
		// ****************************************************************
		// Generator Parts: Constructor
		// Description: The constructor for the query object
		// Notes: Is related to access layer
		// Data Usages: Instance|Static= Static
		// ****************************************************************
		public GetAllAnswers() 
		{
		}

		// ****************************************************************
		// Generator Parts: Method    (#2#)
		// Description: 
		// Notes: API
		// Data Usages: Instance|Static= Static
		// Called by : Client
		// ****************************************************************
		protected override void nn_SaveQueryData(OdbQuerySerialization serInfo)
		{
			// No parameters of its own: the stored procedure takes none, so only the base data is
			// written.
			base.nn_SaveQueryData(serInfo);
		}



		// ****************************************************************
		// Generator Parts: Method    (#5#)
		// Description: Use this method to get an instance of the object
		// with given rule set and query parameters
		// Notes: API
		// Data Usages: Instance|Static= Static
		// Called by : Client
		// Flow       : Client <> Data
		// Predecessor: Client
		// Successor  : Data
		// API: True
		// ****************************************************************
		public static GetAllAnswers GetResults()
		{
			// Runs sf_Polls_GetAllAnswers at once and returns the loaded set. Each call queries
			// the database again, and nothing is cached.
			GetAllAnswers set = new GetAllAnswers();
			set.LoadAll();
			return set;
		}
	}


	// ****************************************************************
	// Generator Parts: Class
	// Description: A Query Class for the Class Answer
	// Notes: Is related to access layer
	// Data Usages: Instance|Static= Static
	// Called by : VS.Net Framework
	// ****************************************************************
	[System.ComponentModel.ToolboxItem(typeof(Nolics.ORMapper.Base.Designer.QueryToolBoxItem))]
	public class GetAllAnswers_TB : Nolics.ORMapper.Base.Designer.Query
	{
		// ************************************************************
		// Generator Parts: Method    (#16#)
		// Actual Type Type Method for this class as a base
		// ************************************************************
		#region IDataExplorable members
		public override Type ActualType()
		{
			// The design-time item stands in for GetAllAnswers, which is itself hidden from the
			// toolbox.
			return typeof(GetAllAnswers);
		}

		#endregion


		#region .ctor
		#endregion
	}

	#endregion
}
