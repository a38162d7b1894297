// Stand-in for the queries of the Nolics.ORMapper.Base mapper: typed lists of mapped objects
// selected by conditions, and the design-time types of the query classes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace Nolics.ORMapper.Base
{
    /// <summary>The T objects that a query loads; it runs on Provider, else on the connection's.</summary>
    public abstract class QueryBase<T> : IEnumerable<T> where T : class, IOdbClass
    {
        private List<T> items = new List<T>();

        public OdbDataProvider Provider { get; set; }

        internal virtual string OrderByClause
        {
            get { return null; }
        }

        internal abstract void AddConditions(Conditions where);

        public void LoadAll()
        {
            ClassMap map = ClassMap.Of(typeof(T));
            Conditions where = new Conditions(map);
            AddConditions(where);
            items = OdbClass.Select(map, Provider ?? Nolics.ORMapper.DataConnection.Provider, ObDataCache.Current, where, OrderByClause).Cast<T>().ToList();
        }

        public int Count
        {
            get { return items.Count; }
        }

        public T this[int index]
        {
            get { return items[index]; }
        }

        /// <summary>Sorts the loaded objects by the value of a property.</summary>
        public void Sort(string property, ListSortDirection direction)
        {
            PropertyInfo info = typeof(T).GetProperty(property);
            items = direction == ListSortDirection.Ascending
                ? items.OrderBy(o => info.GetValue(o)).ToList()
                : items.OrderByDescending(o => info.GetValue(o)).ToList();
        }

        public IEnumerator<T> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }

    /// <summary>
    /// A named query: there are no stored routines, so it selects the T rows with one condition for
    /// each [QueryCondition] property, on the value that nn_SaveQueryData writes.
    /// </summary>
    public class QueryProcedure<T> : QueryBase<T> where T : class, IOdbClass
    {
        protected virtual void nn_SaveQueryData(OdbQuerySerialization serInfo)
        {
        }

        internal override void AddConditions(Conditions where)
        {
            OdbQuerySerialization values = new OdbQuerySerialization();
            nn_SaveQueryData(values);
            foreach (PropertyInfo property in GetType().GetProperties())
            {
                QueryConditionAttribute condition = property.GetCustomAttribute<QueryConditionAttribute>();
                if (condition == null)
                {
                    continue;
                }
                object value = values.Values[property.Name];
                object empty = property.PropertyType.IsValueType ? Activator.CreateInstance(property.PropertyType) : null;
                if (!condition.Optional || !Equals(value, empty))
                {
                    where.Add(condition.ConditionField, Conditions.Operator(condition.Condition), value);
                }
            }
        }
    }

    /// <summary>A query built by its caller: conditions joined with AND, and an ORDER BY expression.</summary>
    public class Query<T> : QueryBase<T> where T : class, IOdbClass
    {
        private readonly List<Tuple<string, QueryCondition, object>> conditions = new List<Tuple<string, QueryCondition, object>>();

        /// <summary>The caller's sort expression, such as "Title DESC".</summary>
        public string OrderBy { get; set; }

        internal override string OrderByClause
        {
            get { return OrderBy; }
        }

        /// <summary>Contains is LIKE, with the wildcards that the caller puts in the value.</summary>
        public void AndCondition(string field, QueryCondition condition, object value)
        {
            conditions.Add(Tuple.Create(field, condition, value));
        }

        internal override void AddConditions(Conditions where)
        {
            foreach (Tuple<string, QueryCondition, object> condition in conditions)
            {
                where.Add(condition.Item1, Conditions.Operator(condition.Item2), condition.Item3);
            }
        }
    }

    /// <summary>The values of a query's conditions, by property name.</summary>
    public class OdbQuerySerialization
    {
        internal readonly Dictionary<string, object> Values = new Dictionary<string, object>();

        public void SetValue(string name, object obj, object current, object original, Type type)
        {
            Values[name] = current;
        }
    }
}

namespace Nolics.ORMapper.Base.Designer
{
    /// <summary>Design-time stand-in for a query class in a toolbox.</summary>
    public abstract class Query : Component
    {
        public abstract Type ActualType();
    }

    /// <summary>Design-time only: the toolbox item of a query.</summary>
    public class QueryToolBoxItem
    {
    }
}
