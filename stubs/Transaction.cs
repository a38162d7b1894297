// Stand-in for the transaction of the Nolics.ORMapper.Base mapper: the objects joined to it are
// written together, in one database transaction, when it commits.
using System.Collections.Generic;
using System.Linq;
using Npgsql;

namespace Nolics.ORMapper.Base
{
    public class Transaction
    {
        private readonly List<IOdbClass> objects = new List<IOdbClass>();
        // Relations of parents deleted in this transaction, which must hold no child by then.
        private readonly List<IRelationCheck> deleteChecks = new List<IRelationCheck>();

        internal bool Committed { get; private set; }

        internal void Add(IOdbClass obj)
        {
            objects.Add(obj);
        }

        internal void Remove(IOdbClass obj)
        {
            objects.Remove(obj);
        }

        internal void CheckDelete(IRelationCheck relation)
        {
            deleteChecks.Add(relation);
        }

        public void Join(IOdbClass obj)
        {
            obj.Join(this);
        }

        /// <summary>Gives the new object its ID and joins it; it is inserted on commit.</summary>
        public void Create(IOdbClass obj, OdbDataProvider provider)
        {
            obj.Create(this, provider, ObDataCache.Current);
            obj.Join(this);
        }

        public void Delete(IOdbClass obj)
        {
            obj.Join(this);
            obj.Delete();
        }

        public void Leave(IOdbClass obj)
        {
            obj.Leave(this, false);
        }

        /// <summary>Undoes the changes of every joined object; the transaction is empty after.</summary>
        public void Rollback()
        {
            foreach (IOdbClass obj in objects.ToArray())
            {
                obj.Leave(this, true);
            }
            deleteChecks.Clear();
        }

        /// <summary>Writes every joined object; a commit that fails rolls back before it throws.</summary>
        public void Commit()
        {
            try
            {
                RaiseEvents();
                foreach (IOdbClass obj in objects.Where(o => !IsDeleted(o)).ToArray())
                {
                    obj.BeginCommit();
                }
                foreach (IRelationCheck check in deleteChecks)
                {
                    if (IsDeleted(check.Parent))
                    {
                        check.CheckNoneStand();
                    }
                }
                Write();
            }
            catch
            {
                Rollback();
                throw;
            }
            Committed = true;
            try
            {
                foreach (IOdbClass obj in objects.ToArray())
                {
                    string key = ObDataCache.KeyOf(ProviderOf(obj), ClassMap.Of(obj.GetType()), obj.GetPrimaryKey().Keys());
                    if (IsDeleted(obj))
                    {
                        ObDataCache.Current.Remove(key);
                    }
                    else
                    {
                        ObDataCache.Current.Put(key, obj);
                    }
                    obj.Leave(this, false);
                }
            }
            finally
            {
                Committed = false;
                deleteChecks.Clear();
            }
        }

        /// <summary>
        /// Gives each joined object its events, again and again until no new object has joined and
        /// no object has been deleted since its events ran.
        /// </summary>
        private void RaiseEvents()
        {
            Dictionary<IOdbClass, bool> done = new Dictionary<IOdbClass, bool>();
            while (true)
            {
                bool wasDeleted = false;
                IOdbClass obj = objects.FirstOrDefault(o => !done.TryGetValue(o, out wasDeleted) || (IsDeleted(o) && !wasDeleted));
                if (obj == null)
                {
                    return;
                }
                bool seen = done.ContainsKey(obj);
                done[obj] = IsDeleted(obj);
                if (IsDeleted(obj))
                {
                    IOdbEventDelete deleted = obj as IOdbEventDelete;
                    if (deleted != null)
                    {
                        deleted.DeleteObject();
                    }
                    continue;
                }
                if (seen)
                {
                    continue;
                }
                if (obj.CurrentState == OdbObjectStates.New && obj is IOdbEventCreate)
                {
                    ((IOdbEventCreate)obj).CreateObject(obj.Provider);
                }
                else if (obj.CurrentState == OdbObjectStates.Stored && obj is IOdbEventEdit)
                {
                    ((IOdbEventEdit)obj).EditingObject(this);
                }
                if (obj is IOdbEventVerify)
                {
                    ((IOdbEventVerify)obj).VerifyObject();
                }
            }
        }

        /// <summary>
        /// Deletes children before parents, then inserts parents before children and updates the
        /// stored objects that changed, in one database transaction for each database.
        /// </summary>
        private void Write()
        {
            foreach (IGrouping<OdbDataProvider, IOdbClass> group in objects.Where(o => o.CurrentState != OdbObjectStates.DeletedNew).GroupBy(ProviderOf))
            {
                using (NpgsqlConnection connection = group.Key.Open())
                using (NpgsqlTransaction dbTransaction = connection.BeginTransaction())
                {
                    foreach (IOdbClass obj in group.Where(IsDeleted).OrderByDescending(o => ClassMap.Of(o.GetType()).Depth))
                    {
                        ClassMap map = ClassMap.Of(obj.GetType());
                        using (NpgsqlCommand command = Conditions.ForKey(map, obj.GetPrimaryKey().Keys()).Command("DELETE FROM " + map.Table, connection))
                        {
                            command.ExecuteNonQuery();
                        }
                    }
                    foreach (IOdbClass obj in group.Where(o => !IsDeleted(o)).OrderBy(o => ClassMap.Of(o.GetType()).Depth))
                    {
                        ClassMap map = ClassMap.Of(obj.GetType());
                        OdbSerializationSave values = new OdbSerializationSave();
                        obj.SaveDSData(values);
                        if (obj.CurrentState == OdbObjectStates.New)
                        {
                            string[] names = values.Current.Keys.ToArray();
                            using (NpgsqlCommand command = new NpgsqlCommand("INSERT INTO " + map.Table + " (" + string.Join(", ", names)
                                + ") VALUES (" + string.Join(", ", names.Select((n, i) => "@v" + i)) + ")", connection))
                            {
                                AddValues(command, values, names);
                                command.ExecuteNonQuery();
                            }
                        }
                        else if (values.Changed)
                        {
                            string[] names = values.Current.Keys.ToArray();
                            Conditions where = Conditions.ForKey(map, obj.GetPrimaryKey().Keys());
                            using (NpgsqlCommand command = where.Command("UPDATE " + map.Table + " SET "
                                + string.Join(", ", names.Select((n, i) => n + " = @v" + i)), connection))
                            {
                                AddValues(command, values, names);
                                command.ExecuteNonQuery();
                            }
                        }
                    }
                    dbTransaction.Commit();
                }
            }
        }

        private static void AddValues(NpgsqlCommand command, OdbSerializationSave values, string[] names)
        {
            for (int i = 0; i < names.Length; i++)
            {
                command.Parameters.AddWithValue("v" + i, values.Current[names[i]] ?? System.DBNull.Value);
            }
        }

        /// <summary>An object that was never created has no provider: it goes to the connection's.</summary>
        private static OdbDataProvider ProviderOf(IOdbClass obj)
        {
            return obj.Provider ?? Nolics.ORMapper.DataConnection.Provider;
        }

        private static bool IsDeleted(IOdbClass obj)
        {
            return obj.CurrentState == OdbObjectStates.Deleted || obj.CurrentState == OdbObjectStates.DeletedNew;
        }
    }
}
