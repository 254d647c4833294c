using System.IO;
using EntityLibrary;
using Peldevio;
using Xunit;

// The game keeps its state in statics (TableManager, Main's instance), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class TableLoadTests
{
	// The content's Parameter table, in the binary form the build writes, loads through the game's own
	// table load and reads back row 1 with the content's values.
	[Fact]
	public void ParameterTableLoadsAndReadsBackRowOne()
	{
		GenericTable<Parameter> Table = new GenericTable<Parameter>();
		Assert.True(Table.Load(new MemoryStream(GameRun.ContentTableBytes("Parameter")), new Parameter()));
		Parameter Row = Table.GetData(1U);
		Assert.NotNull(Row);
		Assert.Equal(28, Row.BaseHP);
		Assert.Equal("$", Row.MoneySymbol);
		Assert.Equal(0.15f, Row.LongPressIntervalTime);
	}

	// Another table's header is not the settings table's: the load fails and adds no row.
	[Fact]
	public void HeaderThatDoesNotMatchFailsTheLoad()
	{
		GenericTable<Parameter> Table = new GenericTable<Parameter>();
		Assert.False(Table.Load(new MemoryStream(GameRun.ContentTableBytes("Filtering")), new Parameter()));
		Assert.Null(Table.GetData(1U));
	}
}
