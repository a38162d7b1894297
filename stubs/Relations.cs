// Stand-in for the relations and links of the Nolics.ORMapper.Base mapper: a parent's list of
// children, and a child's link to its parent.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Nolics.ORMapper.Base
{
    internal interface IRelationCheck
    {
        IOdbClass Parent { get; }
        void CheckNoneStand();
    }

    /// <summary>
    /// The T objects whose link property holds the parent's key, read again through the identity
    /// map on each refresh. A refresh replaces the list, so a loop over the old one goes on.
    /// </summary>
    public class Relation<T> : IList, IEnumerable<T>, IRelationCheck where T : class, IOdbClass
    {
        private readonly IOdbClass parent;
        private readonly LinkToAttribute link;
        private List<T> items = new List<T>();

        public Relation(IOdbClass parent, string linkProperty, bool loaded)
        {
            this.parent = parent;
            link = typeof(T).GetProperty(linkProperty).GetCustomAttribute<LinkToAttribute>();
        }

        public void DoAutoRefresh(ObKey key)
        {
            items = Load(key);
        }

        public void Refresh()
        {
            items = Load(parent.GetPrimaryKey());
        }

        /// <summary>Group loading is not supported: the relation loads when it is read.</summary>
        public void LoadRelation2(GroupLoader loader, ObKey key, object group)
        {
        }

        /// <summary>
        /// Registers the parent's deletion with its transaction: under ConstraintModes.Default the
        /// commit fails if a child still stands then.
        /// </summary>
        public void CheckDelete(ObKey key, string linkProperty)
        {
            if (link.Constraint == ConstraintModes.Default && parent.CurrentTransaction != null)
            {
                parent.CurrentTransaction.CheckDelete(this);
            }
        }

        IOdbClass IRelationCheck.Parent
        {
            get { return parent; }
        }

        void IRelationCheck.CheckNoneStand()
        {
            if (Load(parent.GetPrimaryKey()).Any(c => c.CurrentState != OdbObjectStates.Deleted))
            {
                throw new InvalidOperationException(string.Format("{0} cannot be deleted while a {1} of it stands.", parent.GetType().Name, typeof(T).Name));
            }
        }

        private List<T> Load(ObKey key)
        {
            if (key.IsNull)
            {
                return new List<T>();
            }
            ClassMap map = ClassMap.Of(typeof(T));
            Conditions where = new Conditions(map);
            string[] fields = link.LinkFields.Split(',');
            object[] values = key.Keys();
            for (int i = 0; i < fields.Length; i++)
            {
                where.Add(fields[i].Trim(), "=", values[i]);
            }
            return OdbClass.Select(map, parent.Provider ?? Nolics.ORMapper.DataConnection.Provider, ObDataCache.Current, where, null).Cast<T>().ToList();
        }

        public int Count
        {
            get { return items.Count; }
        }

        public T this[int index]
        {
            get { return items[index]; }
        }

        public IEnumerator<T> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return items.GetEnumerator();
        }

        object IList.this[int index]
        {
            get { return items[index]; }
            set { ((IList)items)[index] = value; }
        }

        bool IList.IsReadOnly { get { return false; } }
        bool IList.IsFixedSize { get { return false; } }
        object ICollection.SyncRoot { get { return ((ICollection)items).SyncRoot; } }
        bool ICollection.IsSynchronized { get { return false; } }
        int IList.Add(object value) { return ((IList)items).Add(value); }
        void IList.Clear() { items.Clear(); }
        bool IList.Contains(object value) { return ((IList)items).Contains(value); }
        int IList.IndexOf(object value) { return ((IList)items).IndexOf(value); }
        void IList.Insert(int index, object value) { ((IList)items).Insert(index, value); }
        void IList.Remove(object value) { ((IList)items).Remove(value); }
        void IList.RemoveAt(int index) { items.RemoveAt(index); }
        void ICollection.CopyTo(Array array, int index) { ((ICollection)items).CopyTo(array, index); }
    }

    /// <summary>A child's link to its parent, loaded once for each key.</summary>
    public class LinkToValue<T> where T : class, IOdbClass
    {
        private T value;

        public T Value
        {
            get { return value; }
        }

        public void Resolve(ObKey key, object owner)
        {
            if (value == null)
            {
                value = (T)OdbClass.Find(typeof(T), key.Provider ?? Nolics.ORMapper.DataConnection.Provider, ObDataCache.Current, key.Keys());
            }
        }

        public void ResolveNull()
        {
            value = null;
        }

        public void Unresolve()
        {
            value = null;
        }
    }
}
