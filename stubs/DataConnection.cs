// Stand-in for the connection of the Nolics.ORMapper mapper: the mapped classes it knows and the
// provider that a query with no provider of its own runs on.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Nolics.ORMapper.Base;

namespace Nolics.ORMapper
{
    public static class DataConnection
    {
        private static readonly List<Type> classes = new List<Type>();

        internal static IEnumerable<Type> Classes
        {
            get { return classes; }
        }

        /// <summary>Set by the connection's setup (NolicsHelper.SetConnection).</summary>
        internal static OdbDataProvider Provider { get; set; }

        /// <summary>Registers the [NObject] classes of the assembly.</summary>
        public static void Initialize(bool designTime, Assembly assembly)
        {
            lock (classes)
            {
                classes.AddRange(assembly.GetTypes().Where(t => t.GetCustomAttribute<NObjectAttribute>() != null).Except(classes).ToList());
            }
        }
    }
}
