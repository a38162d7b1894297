// Stand-in for the object side of the Nolics.ORMapper.Base mapper: the interfaces that mapped
// classes implement, their keys, states and serialization, and the helper that their generated
// code calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;

namespace Nolics.ORMapper.Base
{
    public interface IOdbView
    {
        OdbDataProvider Provider { get; }
        ObDataCache Cache { get; }
        IOdbView LoadDSData(OdbSerializationLoad serInfo);
        void LoadedDSData(GroupLoader loader);
        void SaveDSData(OdbSerializationSave serInfo);
        void Attach(OdbDataProvider provider, ObDataCache cache);
    }

    public interface IOdbClass : IOdbView
    {
        OdbObjectStates CurrentState { get; }
        Transaction CurrentTransaction { get; }
        ObKey GetPrimaryKey();
        ObKey GetForeignKey(int index);
        ObKey GetForeignKey(Type keyType);
        void Create(Transaction tran, OdbDataProvider provider, ObDataCache cache);
        void Delete();
        void Undelete();
        void BeginCommit();
        void Join(Transaction tran);
        void Leave(Transaction tran, bool undo);
    }

    /// <summary>Raised for a new object when its transaction commits.</summary>
    public interface IOdbEventCreate
    {
        void CreateObject(OdbDataProvider provider);
    }

    /// <summary>Raised for a stored object when its transaction commits.</summary>
    public interface IOdbEventEdit
    {
        void EditingObject(Transaction transaction);
    }

    /// <summary>Raised for a deleted object when its transaction commits.</summary>
    public interface IOdbEventDelete
    {
        void DeleteObject();
    }

    /// <summary>Raised for every object that is not deleted when its transaction commits.</summary>
    public interface IOdbEventVerify
    {
        void VerifyObject();
    }

    public enum OdbObjectStates
    {
        /// <summary>Not stored in the database.</summary>
        New,
        Stored,
        /// <summary>Stored, and to be deleted when its transaction commits.</summary>
        Deleted,
        /// <summary>Never stored, and dropped when its transaction commits.</summary>
        DeletedNew
    }

    /// <summary>Key values of an object, or a null key for an object that has none yet.</summary>
    public abstract class ObKey
    {
        protected ObKey(OdbDataProvider provider)
        {
            Provider = provider;
        }

        protected ObKey(ObKey key)
        {
            Provider = key.Provider;
            IsNull = key.IsNull;
        }

        protected ObKey(OdbDataProvider provider, DBNull value)
        {
            Provider = provider;
            IsNull = true;
        }

        internal OdbDataProvider Provider { get; private set; }
        internal bool IsNull { get; private set; }

        protected abstract bool KeysEqual(ObKey key);
        protected abstract int KeysHash();
        public abstract object[] Keys();

        public override bool Equals(object obj)
        {
            ObKey key = obj as ObKey;
            return key != null && key.GetType() == GetType() && key.IsNull == IsNull && (IsNull || KeysEqual(key));
        }

        public override int GetHashCode()
        {
            return IsNull ? 0 : KeysHash();
        }
    }

    public class LengthException : Exception
    {
        public LengthException(string field, int length)
            : base(string.Format("'{0}' is longer than {1} characters.", field, length))
        {
        }
    }

    /// <summary>Group loading is not supported; the type exists for the generated signatures.</summary>
    public class GroupLoader
    {
    }

    /// <summary>One stored row, as the mapped classes read it: a database NULL reads as null.</summary>
    public class OdbSerializationLoad
    {
        private readonly IDictionary<string, object> row;

        internal OdbSerializationLoad(OdbDataProvider provider, ObDataCache cache, IDictionary<string, object> row)
        {
            Provider = provider;
            Cache = cache;
            this.row = row;
        }

        internal OdbDataProvider Provider { get; private set; }
        internal ObDataCache Cache { get; private set; }

        /// <summary>A loaded row's original values are its current ones.</summary>
        public object GetValue(string name, bool original)
        {
            object value;
            return row.TryGetValue(name, out value) ? value : null;
        }
    }

    /// <summary>The current and original column values that a mapped class writes out.</summary>
    public class OdbSerializationSave
    {
        internal readonly Dictionary<string, object> Current = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        internal readonly Dictionary<string, object> Original = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        /// <summary>The type is the column's; a value of another type (an enum) is converted to it.</summary>
        public void SetValue(string name, object obj, object current, object original, Type type)
        {
            Current[name] = ToType(current, type);
            Original[name] = ToType(original, type);
        }

        internal bool Changed
        {
            get
            {
                foreach (KeyValuePair<string, object> value in Current)
                {
                    if (!Equals(value.Value, Original[value.Key]))
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        private static object ToType(object value, Type type)
        {
            return value == null || type.IsInstanceOfType(value) ? value : Convert.ChangeType(value, type);
        }
    }

    /// <summary>What the generated code of the mapped classes calls.</summary>
    public static class OdbClassHelper
    {
        /// <summary>Gives each LinkToValue field of a new instance its holder.</summary>
        public static void ContructClass(object obj)
        {
            for (Type type = obj.GetType(); type != null; type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly))
                {
                    if (field.FieldType.IsGenericType && field.FieldType.GetGenericTypeDefinition() == typeof(LinkToValue<>))
                    {
                        field.SetValue(obj, Activator.CreateInstance(field.FieldType));
                    }
                }
            }
        }

        // The mapper's own checks on assignment, foreign keys, verification and loading are not
        // reproduced: the mapped classes do their own checks (length) and the mapper reads keys
        // when it writes.
        public static void CheckCPAssign(object obj, string property, object oldValue, object newValue)
        {
        }

        public static void CheckAssign(object obj, string property, object oldValue, object newValue)
        {
        }

        public static void CheckLinkAssign(object obj, string property, object link, object value)
        {
        }

        public static void UpdateFK(object obj, Type keyType)
        {
        }

        public static void VerifyClass(object obj)
        {
        }

        public static void BeginLoadClass(object obj, OdbSerializationLoad serInfo)
        {
        }

        public static void SaveClass(object obj, OdbSerializationSave serInfo)
        {
        }

        public static void PropertyChanged(PropertyChangedEventHandler handler, object sender, string propertyName)
        {
            if (handler != null)
            {
                handler(sender, new PropertyChangedEventArgs(propertyName));
            }
        }

        public static IOdbView EndLoadClass(IOdbView obj, OdbSerializationLoad serInfo, ref OdbObjectStates state,
            ref Transaction transaction, ref OdbDataProvider provider, ref ObDataCache cache)
        {
            state = OdbObjectStates.Stored;
            provider = serInfo.Provider;
            cache = serInfo.Cache;
            return obj;
        }

        public static void CreateClass(IOdbClass obj, Transaction tran, OdbDataProvider provider, ObDataCache cache,
            ref OdbObjectStates state, ref OdbDataProvider objProvider, ref ObDataCache objCache)
        {
            state = OdbObjectStates.New;
            objProvider = provider;
            objCache = cache;
        }

        public static void AttachProvider(IOdbView obj, OdbDataProvider provider, ObDataCache cache,
            ref OdbObjectStates state, ref OdbDataProvider objProvider, ref ObDataCache objCache)
        {
            objProvider = provider;
            objCache = cache;
        }

        public static void DeleteClass(IOdbClass obj, ref OdbObjectStates state)
        {
            if (state == OdbObjectStates.Stored)
            {
                state = OdbObjectStates.Deleted;
            }
            else if (state == OdbObjectStates.New)
            {
                state = OdbObjectStates.DeletedNew;
            }
        }

        public static void UndeleteClass(IOdbClass obj, ref OdbObjectStates state)
        {
            if (state == OdbObjectStates.Deleted)
            {
                state = OdbObjectStates.Stored;
            }
            else if (state == OdbObjectStates.DeletedNew)
            {
                state = OdbObjectStates.New;
            }
        }

        /// <summary>Joins the object to tran, taking it out of any other transaction.</summary>
        public static void JoinTransaction(IOdbClass obj, Transaction tran, ref Transaction objTransaction, ref OdbObjectStates state)
        {
            if (objTransaction == tran)
            {
                return;
            }
            if (objTransaction != null)
            {
                objTransaction.Remove(obj);
            }
            objTransaction = tran;
            tran.Add(obj);
        }

        /// <summary>
        /// Takes the object out of tran. Undo takes back its deletion; leaving a committed
        /// transaction makes a new object stored.
        /// </summary>
        public static void LeaveTransaction(IOdbClass obj, Transaction tran, bool undo, ref Transaction objTransaction, ref OdbObjectStates state)
        {
            tran.Remove(obj);
            objTransaction = null;
            if (undo)
            {
                UndeleteClass(obj, ref state);
            }
            else if (tran.Committed && state == OdbObjectStates.New)
            {
                state = OdbObjectStates.Stored;
            }
        }
    }
}
