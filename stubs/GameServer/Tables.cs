// Stand-in for the game server's table data: reads the game's table rows kept as text
// (data/tables/<Table>.txt, tab-separated, a header line of column names, then one row a line),
// the same files the game's tables are built from, so prices, rewards and costs match the client.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace GameServer
{
    /// <summary>All tables of a data folder, loaded on first use; a missing file is an empty table.</summary>
    public sealed class Tables
    {
        private readonly string m_Dir;
        private readonly Dictionary<string, Table> m_Tables = new Dictionary<string, Table>();

        public Tables(string dir)
        {
            m_Dir = dir;
        }

        public string Dir { get { return m_Dir; } }

        public Table this[string name]
        {
            get
            {
                Table t;
                if (!m_Tables.TryGetValue(name, out t))
                {
                    t = Table.Load(name, m_Dir == null ? null : Path.Combine(m_Dir, name + ".txt"));
                    m_Tables[name] = t;
                }
                return t;
            }
        }

        /// <summary>The single Parameter row (an empty row when the table is missing).</summary>
        public Row Parameter
        {
            get
            {
                Table t = this["Parameter"];
                return t.Rows.Count > 0 ? t.Rows[0] : new Row(t, new string[0]);
            }
        }
    }

    public sealed class Table
    {
        public readonly string Name;
        public readonly List<string> Columns = new List<string>();
        public readonly List<Row> Rows = new List<Row>();
        private readonly Dictionary<long, Row> m_ById = new Dictionary<long, Row>();
        private readonly Dictionary<string, int> m_Index = new Dictionary<string, int>(StringComparer.Ordinal);

        private Table(string name)
        {
            Name = name;
        }

        public static Table Load(string name, string path)
        {
            Table t = new Table(name);
            if (path == null || !File.Exists(path))
                return t;
            bool header = true;
            foreach (string raw in File.ReadAllLines(path))
            {
                string line = raw.TrimEnd('\r');
                if (line.Trim().Length == 0 || line.StartsWith("#", StringComparison.Ordinal))
                    continue;
                string[] cells = line.Split('\t');
                if (header)
                {
                    for (int i = 0; i < cells.Length; i++)
                    {
                        // A header cell may carry its type after a colon ("BaseHP:INT").
                        string col = cells[i].Trim();
                        int colon = col.IndexOf(':');
                        if (colon > 0)
                            col = col.Substring(0, colon);
                        t.Columns.Add(col);
                        if (!t.m_Index.ContainsKey(col))
                            t.m_Index[col] = i;
                    }
                    header = false;
                    continue;
                }
                Row row = new Row(t, cells);
                t.Rows.Add(row);
                long id;
                if (cells.Length > 0 && long.TryParse(cells[0].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out id))
                    t.m_ById[id] = row;
            }
            return t;
        }

        internal int IndexOf(string column)
        {
            int i;
            return m_Index.TryGetValue(column, out i) ? i : -1;
        }

        /// <summary>The row whose first column (the key) is id, or null.</summary>
        public Row Find(long id)
        {
            Row r;
            return m_ById.TryGetValue(id, out r) ? r : null;
        }
    }

    public sealed class Row
    {
        private readonly Table m_Table;
        private readonly string[] m_Cells;

        internal Row(Table table, string[] cells)
        {
            m_Table = table;
            m_Cells = cells;
        }

        public long Id { get { return Long(m_Table.Columns.Count > 0 ? m_Table.Columns[0] : "ID"); } }

        public string Str(string column)
        {
            int i = m_Table.IndexOf(column);
            if (i < 0 || i >= m_Cells.Length)
                return string.Empty;
            return m_Cells[i].Trim();
        }

        public long Long(string column)
        {
            string s = Str(column);
            long v;
            if (long.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out v))
                return v;
            double d;
            if (double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                return (long)d;
            return 0;
        }

        public int Int(string column)
        {
            return (int)Long(column);
        }

        public float Float(string column)
        {
            float f;
            return float.TryParse(Str(column), NumberStyles.Float, CultureInfo.InvariantCulture, out f) ? f : 0f;
        }
    }
}
