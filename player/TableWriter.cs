// Turns the table rows kept as text (data/tables/<Table>.txt) into the binary tables the game reads
// (Table bundle TextAssets and Resources/StaticStringByLoading), with the game's own Peldevio encoder.
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using Peldevio;

public static class TableWriter
{
    // The one table the game reads from Resources instead of the Table bundle.
    const string RESOURCES_TABLE = "StaticStringByLoading";

    /// <summary>
    /// Writes every data/tables/*.txt under the data root: Table bundle tables to
    /// StreamingAssets/Android/Table.AssetBundle/<Table>.bytes, StaticStringByLoading to Resources/.
    /// </summary>
    public static void Write(string TablesDir, string DataDir)
    {
        string tableBundleDir = Path.Combine(DataDir, "StreamingAssets", "Android", "Table.AssetBundle");
        string resourcesDir = Path.Combine(DataDir, "Resources");
        Directory.CreateDirectory(tableBundleDir);
        Directory.CreateDirectory(resourcesDir);

        string[] files = Directory.GetFiles(TablesDir, "*.txt");
        Array.Sort(files, StringComparer.Ordinal);
        foreach (string file in files)
        {
            string tableName = Path.GetFileNameWithoutExtension(file);
            byte[] bytes = ToBinary(tableName, File.ReadAllLines(file, Encoding.UTF8), file);
            string targetDir = tableName == RESOURCES_TABLE ? resourcesDir : tableBundleDir;
            File.WriteAllBytes(Path.Combine(targetDir, tableName + ".bytes"), bytes);
        }
        Console.WriteLine("TableWriter: wrote " + files.Length + " tables to " + DataDir);
    }

    /// <summary>
    /// Header (name, type) pairs, the row count, then each row's values in column order; the
    /// types come from the row class EntityLibrary.<TableName>.
    /// </summary>
    public static byte[] ToBinary(string TableName, string[] Lines, string SourceName)
    {
        Type rowType = typeof(TableEntry).Assembly.GetType("EntityLibrary." + TableName);
        if (rowType == null)
            throw new InvalidDataException(SourceName + ": no row class EntityLibrary." + TableName);

        string[] columns = Lines[0].TrimEnd('\r').Split('\t');
        PropertyInfo[] props = new PropertyInfo[columns.Length];
        for (int i = 0; i < columns.Length; i++)
        {
            props[i] = rowType.GetProperty(columns[i], BindingFlags.Public | BindingFlags.Instance);
            if (props[i] == null)
                throw new InvalidDataException(SourceName + ": column " + columns[i] + " is no property of " + rowType.Name);
        }

        MemoryStream stream = new MemoryStream();
        StreamEncoder encoder = new StreamEncoder(new BinaryWriter(stream));
        for (int i = 0; i < columns.Length; i++)
        {
            encoder.EncodeString(columns[i]);
            encoder.EncodeString(TypeTag(props[i].PropertyType));
        }

        int rowCount = 0;
        for (int n = 1; n < Lines.Length; n++)
        {
            if (Lines[n].TrimEnd('\r').Length > 0)
                rowCount++;
        }
        encoder.EncodeInt(rowCount);

        for (int n = 1; n < Lines.Length; n++)
        {
            string line = Lines[n].TrimEnd('\r');
            if (line.Length == 0)
                continue;
            string[] cells = line.Split('\t');
            if (cells.Length != columns.Length)
                throw new InvalidDataException(SourceName + ":" + (n + 1) + ": " + cells.Length + " values for " + columns.Length + " columns");
            for (int i = 0; i < columns.Length; i++)
            {
                try
                {
                    EncodeValue(encoder, props[i].PropertyType, cells[i]);
                }
                catch (FormatException e)
                {
                    throw new InvalidDataException(SourceName + ":" + (n + 1) + ": column " + columns[i] + ": " + e.Message);
                }
                catch (OverflowException e)
                {
                    throw new InvalidDataException(SourceName + ":" + (n + 1) + ": column " + columns[i] + ": " + e.Message);
                }
            }
        }
        encoder.GetWriter().Flush();
        byte[] bytes = stream.ToArray();

        // The game's own header check must accept what was written.
        TableEntry template = (TableEntry)Activator.CreateInstance(rowType);
        if (!template.OnVerifyHeader(new MemoryStreamDecoder(new MemoryStream(bytes))))
            throw new InvalidDataException(SourceName + ": header does not match " + rowType.Name + ".OnVerifyHeader");
        return bytes;
    }

    static string TypeTag(Type ValueType)
    {
        if (ValueType == typeof(uint)) return "NUM";
        if (ValueType == typeof(int)) return "INT";
        if (ValueType == typeof(float)) return "FLOAT";
        if (ValueType == typeof(bool)) return "BOOL";
        if (ValueType == typeof(string)) return "STRING";
        throw new InvalidDataException("no table type for " + ValueType.Name);
    }

    static void EncodeValue(StreamEncoder Encoder, Type ValueType, string Cell)
    {
        if (ValueType == typeof(string))
        {
            Encoder.EncodeString(Cell);
            return;
        }
        if (Cell.Length == 0)
            Cell = "0";
        if (ValueType == typeof(uint))
            Encoder.EncodeUInt(uint.Parse(Cell, CultureInfo.InvariantCulture));
        else if (ValueType == typeof(int))
            Encoder.EncodeInt(int.Parse(Cell, CultureInfo.InvariantCulture));
        else if (ValueType == typeof(float))
            Encoder.EncodeFloat(float.Parse(Cell, CultureInfo.InvariantCulture));
        else if (Cell == "1" || Cell.Equals("true", StringComparison.OrdinalIgnoreCase))
            Encoder.EncodeBool(true);
        else if (Cell == "0" || Cell.Equals("false", StringComparison.OrdinalIgnoreCase))
            Encoder.EncodeBool(false);
        else
            throw new FormatException("not a bool: " + Cell);
    }
}
