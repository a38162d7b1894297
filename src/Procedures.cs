/*
 * Declares two query procedures that load IpAddress rows through stored procedures. One returns
 * every row; the other returns only rows whose Address and PollID equal its two parameters. Each
 * static GetResults builds the query, sets its parameters and calls LoadAll before returning it,
 * so results are loaded on return. The _TB classes are design-time toolbox entries that point at
 * the query types through ActualType.
 */
using System;
using System.ComponentModel;
using System.Web.UI.Design;
using System.Windows.Forms;


using System.Security;
using System.Security.Cryptography;
using System.Data.Sql;
using System.Data.SqlClient;
using Nolics.ORMapper.Base;
using Nolics.ORMapper.Base.Designer;

using Nolics.ORMapper;
using Telerik.DataAccess;
using Telerik.DataAccess.CustomTypes;

namespace Telerik.Polls.Data
{
	[ToolboxItem(false)]
	[QueryProcedure("GetAllIps", ProcedureName="sf_Polls_GetAllIps")]
	public class GetAllIps: QueryProcedure< IpAddress >
	{

		/// <summary>
		/// Adds no parameters; only the base data is saved.
		/// </summary>
		protected override void nn_SaveQueryData(OdbQuerySerialization serInfo)
		{
			base.nn_SaveQueryData(serInfo);
		}

		public static GetAllIps GetResults()
		{
			GetAllIps theProc = new GetAllIps();
			theProc.LoadAll();
			return theProc;
		}
	}
	

	[ToolboxItem( typeof( QueryToolBoxItem ) )]
	public class GetAllIps_TB : Nolics.ORMapper.Base.Designer.Query
	{
		public override Type ActualType()
		{
			return typeof(GetAllIps);
		}
	}
	

	[ToolboxItem(false)]
	[QueryProcedure("GetIpAddress", ProcedureName="sf_Polls_GetIpAddress")]
	public class GetIpAddress: QueryProcedure< IpAddress >
	{
		private string _fld__IpAddress;

		private System.Guid _fld__PollID;


		/// <summary>
		/// Matched for equality against the Address column; the length of 41 matches
		/// IpAddress.Address.
		/// </summary>
		[StringValueAttribute(Length=41)]
		[QueryConditionAttribute( QueryCondition.EqualsTo, ConditionField="Address" )]
		public virtual string IpAddress
		{
			get{ return _fld__IpAddress; }
			set
			{
				_fld__IpAddress = value;
			}
		}

		[QueryConditionAttribute( QueryCondition.EqualsTo, ConditionField="PollID" )]
		[GuidValueAttribute()]
		public virtual System.Guid PollID
		{
			get{ return _fld__PollID; }
			set
			{
				_fld__PollID = value;
			}
		}

		protected override void nn_SaveQueryData(OdbQuerySerialization serInfo)
		{
			base.nn_SaveQueryData(serInfo);
			// Query parameters have no committed copy, so the same field is passed as both the
			// current and the original value.
			serInfo.SetValue( "IpAddress", this, _fld__IpAddress, _fld__IpAddress, typeof(string) );
			serInfo.SetValue( "PollID", this, GuidValueAttribute.ValueToDS(_fld__PollID), GuidValueAttribute.ValueToDS(_fld__PollID), typeof(System.Guid) );
		}

		/// <summary>
		/// Both filters are assigned before LoadAll so they are in place when the query runs.
		/// </summary>
		public static GetIpAddress GetResults(string p__IpAddress, System.Guid p__PollID)
		{
			
			GetIpAddress theProc = new GetIpAddress();
			theProc.IpAddress = p__IpAddress;
			theProc.PollID = p__PollID;
			theProc.LoadAll();
			return theProc;
		}
	}
	

	[ToolboxItem( typeof( QueryToolBoxItem ) )]
	public class GetIpAddress_TB : Nolics.ORMapper.Base.Designer.Query
	{
		public override Type ActualType()
		{
			return typeof(GetIpAddress);
		}
	}
	
}
