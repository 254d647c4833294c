using System;
using System.IO;
using System.Linq;
using System.Reflection;
using EntityLibrary;
using Peldevio;
using Xunit;

// The game keeps its state in statics (TableManager, Main's instance), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class TableLoadTests
{
	// The columns of a row class, in the order its properties, OnVerifyHeader and OnDeserialize share.
	static PropertyInfo[] Columns(Type RowType)
	{
		return RowType.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
			.OrderBy(p => p.MetadataToken).ToArray();
	}

	static string TypeTag(Type t)
	{
		if (t == typeof(uint)) return "NUM";
		if (t == typeof(int)) return "INT";
		if (t == typeof(float)) return "FLOAT";
		if (t == typeof(bool)) return "BOOL";
		return "STRING";
	}

	// Writes one row with the game's own encoder in the binary table format; renamed column gets a wrong name.
	static MemoryStream WriteParameterTable(int BaseHP, string RenamedColumn)
	{
		MemoryStreamEncoder Encoder = new MemoryStreamEncoder(64 * 1024);
		PropertyInfo[] Cols = Columns(typeof(Parameter));
		foreach (PropertyInfo p in Cols) {
			Encoder.EncodeString(p.Name == RenamedColumn ? p.Name + "X" : p.Name);
			Encoder.EncodeString(TypeTag(p.PropertyType));
		}
		Encoder.EncodeInt(1);
		foreach (PropertyInfo p in Cols) {
			if (p.PropertyType == typeof(uint)) Encoder.EncodeUInt(1U);
			else if (p.PropertyType == typeof(int)) Encoder.EncodeInt(p.Name == "BaseHP" ? BaseHP : 2);
			else if (p.PropertyType == typeof(float)) Encoder.EncodeFloat(0.5f);
			else if (p.PropertyType == typeof(bool)) Encoder.EncodeBool(true);
			else Encoder.EncodeString("$");
		}
		return new MemoryStream(Encoder.TargetStream.ToArray(), 0, (int)Encoder.TargetStream.Position);
	}

	[Fact]
	public void ParameterTableLoadsAndReadsBackRowOne()
	{
		GenericTable<Parameter> Table = new GenericTable<Parameter>();
		Assert.True(Table.Load(WriteParameterTable(120, null), new Parameter()));
		Parameter Row = Table.GetData(1U);
		Assert.NotNull(Row);
		Assert.Equal(120, Row.BaseHP);
		Assert.Equal("$", Row.MoneySymbol);
		Assert.Equal(0.5f, Row.LongPressIntervalTime);
	}

	[Fact]
	public void HeaderThatDoesNotMatchFailsTheLoad()
	{
		GenericTable<Parameter> Table = new GenericTable<Parameter>();
		Assert.False(Table.Load(WriteParameterTable(120, "HpRecover"), new Parameter()));
		Assert.Null(Table.GetData(1U));
	}
}
