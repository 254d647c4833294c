/*
 * Provides the generic keyed store that table rows are loaded into, with TableEntry as the
 * contract each row type implements. GenericTable<T> uses one template instance as a factory: it
 * either checks a binary header and decodes rows from a MemoryStreamDecoder, or builds rows from a
 * JSON object of objects. Each row is stored in a dictionary keyed by TableKey, and
 * TableKeyComparer makes lookups compare key values rather than TableKey references.
 */
using System;
using System.Text;
using System.IO;
using System.Collections;
using System.Collections.Generic;

namespace Peldevio
{
    public class TableKey
    {
        public TableKey(UInt32 Value)
        {
            Key = Value;
        }

        public UInt32 Key { get; set; }
    }

    /// <summary>
    /// Without this comparer the dictionary would use reference equality on TableKey, and a new
    /// TableKey(5) would never find a stored one.
    /// </summary>
    public class TableKeyComparer : IEqualityComparer<TableKey>
    {
        public TableKeyComparer()
        {
        }

        public bool Equals(TableKey x, TableKey y)
        {
            return x.Key == y.Key;
        }

        public Int32 GetHashCode(TableKey Obj)
        {
            return Obj.Key.GetHashCode();
        }


    }

    public abstract class TableEntry : System.Object
    {
        public abstract bool OnVerifyHeader(MemoryStreamDecoder DataStream);
        public abstract bool OnDeserialize(MemoryStreamDecoder DataStream);
        public abstract UInt32 GetKey();
        public abstract TableEntry CreateEntry();
        public abstract TableEntry CreateEntry(string Text, string key);

        ~TableEntry()
        {
        }
    }

    public class GenericTable<T> where T : TableEntry
    {
        public Dictionary<TableKey, T> m_Container;
        TableKey m_Key;

        public GenericTable()
        {
            m_Container = new Dictionary<TableKey, T>(new TableKeyComparer());
            m_Key = new TableKey(0);
        }

        /// <summary>
        /// Reuses the single m_Key object for every lookup instead of allocating one; returns null
        /// when the key is absent.
        /// </summary>
        public T GetData(UInt32 Key)
        {
            m_Key.Key = Key;
            T Data = null;
            m_Container.TryGetValue(m_Key, out Data);
            return Data;
        }

        public bool AddData(UInt32 Key, T Data)
        {
            if (GetData(Key) == null)
            {
                // A new TableKey is stored because m_Key changes on every GetData call and would
                // alter the stored key if placed in the dictionary.
                m_Container.Add(new TableKey(Key), Data);
                return true;
            }
            else
                return false;
        }

        List<TableKey> m_RandomKeyList;
        System.Random m_RandomGenerator;
        public void GenerateRandomKeyList()
        {
            m_RandomKeyList = new List<TableKey>(m_Container.Keys);
        }

        /// <summary>
        /// The key list is built on first use and is a snapshot, so rows added later are not drawn
        /// until GenerateRandomKeyList runs again. With an empty table, Next(0) returns 0 and
        /// indexing the empty list throws.
        /// </summary>
        public T RandomValues()
        {
            if (m_RandomGenerator == null)
                m_RandomGenerator = new System.Random();

            if (m_RandomKeyList == null)
                GenerateRandomKeyList();

            TableKey rkey = m_RandomKeyList[m_RandomGenerator.Next(m_RandomKeyList.Count)];
            return GetData(rkey.Key);
        }

        public bool Load(MemoryStream InStream, TableEntry TemplateObject)
        {
            MemoryStreamDecoder DataStream = new MemoryStreamDecoder(InStream);

            TableEntry VerifyHeaderObject = TemplateObject.CreateEntry();
            System.Boolean VerifyHeaderResult = VerifyHeaderObject.OnVerifyHeader(DataStream);
            if (VerifyHeaderResult == false)
            {
                UnityEngine.Debug.LogError("Table VerifyHeader fail, type = " + TemplateObject.GetType().ToString());
                return false;
            }

            StringBuilder SBuilder = new StringBuilder();
            // After the header, the stream holds an int row count followed by that many rows, each
            // decoded by a new entry from the template.
            Int32 AmountOfRow = DataStream.DecodeInt();
            for (Int32 Node = 0; Node < AmountOfRow; Node++)
			{
                T TableObject = (T)TemplateObject.CreateEntry();
                TableObject.OnDeserialize(DataStream);

                // A duplicate keeps the first row. All duplicate IDs are collected and logged
                // together, and Load still returns true.
                if (!AddData(TableObject.GetKey(), TableObject))
                    SBuilder.AppendLine("Table duplicate id, type = " + TemplateObject.GetType().ToString() + " ID = " + TableObject.GetKey());
            }

            if (SBuilder.Length > 0)
            {
                UnityEngine.Debug.LogError(SBuilder.ToString());
            }

            return true;
        }

        public bool Load(string InStream, TableEntry TemplateObject)
        {
            Dictionary<string, Newtonsoft.Json.Linq.JObject> dict = null;
            dict = (Dictionary<string, Newtonsoft.Json.Linq.JObject>)Newtonsoft.Json.JsonConvert.DeserializeObject(InStream, typeof(Dictionary<string, Newtonsoft.Json.Linq.JObject>));
            
            // Each top-level property name is the row key. Keys "1" and "01" both parse to 1, so
            // whichever comes second is a duplicate: Load returns false at once, leaving the
            // earlier rows already added.
            foreach(string Key in dict.Keys)
            {
                Newtonsoft.Json.Linq.JObject obj = (Newtonsoft.Json.Linq.JObject)dict[Key];
                TableEntry temp = TemplateObject.CreateEntry(obj.ToString(), Key);
                
                if (!AddData(temp.GetKey(), (T)temp))
                    return false;               
            }
            
            return true;
        }
    }
}
