// Stand-in for the host's data access helpers (Telerik.DataAccess): the connection setup that the
// provider calls and the UTC date value attribute of its mapped classes.
using System;
using System.Configuration;
using Nolics.ORMapper;
using Nolics.ORMapper.Base;

namespace Telerik.DataAccess
{
    public static class NolicsHelper
    {
        /// <summary>
        /// The provider of the database that the named connection string of the config file points
        /// to; queries that name no provider run on it.
        /// </summary>
        public static OdbDataProvider SetConnection(string connectionStringName, string name)
        {
            ConnectionStringSettings settings = ConfigurationManager.ConnectionStrings[connectionStringName ?? ""];
            if (settings == null)
            {
                throw new ConfigurationErrorsException("No connection string is named '" + connectionStringName + "'.");
            }
            return DataConnection.Provider = new OdbDataProvider(settings.ConnectionString);
        }
    }
}

namespace Telerik.DataAccess.CustomTypes
{
    /// <summary>A date stored in UTC and read back in local time.</summary>
    public class UtcDateTimeValueAttribute : ValueAttribute
    {
        public override string SqlType
        {
            get { return "timestamp"; }
        }

        public override object ToDS(object value)
        {
            return value is DateTime ? ValueToDS((DateTime)value) : value;
        }

        public static object ValueToDS(DateTime value)
        {
            return value.Kind == DateTimeKind.Utc ? value : value.ToUniversalTime();
        }

        public static DateTime ValueFromDS(object value)
        {
            return value == null ? DateTime.MinValue : DateTime.SpecifyKind((DateTime)value, DateTimeKind.Utc).ToLocalTime();
        }
    }
}
