using UnityEngine;
using Xunit;

/// <summary>
/// CSVReader's rules, read through the Sample table (tests/data/english/Sample.csv).
/// </summary>
public class CsvReaderTests
{
    [Fact]
    public void RowsSplitOnCommasOutsideQuotes()
    {
        Sample t = Sample.Instance();
        // Rows with an empty first cell, and the blank last line, are skipped.
        Assert.Equal(3, t.num());
        Assert.Equal("\"Smith, John\"", t.getById("1", "name"));
        Assert.Equal("12", t.getById("1", "num"));
        // A short row leaves out its trailing keys.
        Assert.Equal("short", t.get(1, "name"));
        Assert.Null(t.get(1, "num"));
    }

    [Fact]
    public void MissingRowColumnOrEmptyCellGivesMinusOne()
    {
        Sample t = Sample.Instance();
        Assert.Equal("-1", t.getById("9", "name"));
        Assert.Equal("-1", t.getById("3", "name"));
        Assert.Equal("-1", t.getById("1", "nope"));
        Assert.Equal("-1", t.getById("2", "num"));
    }

    [Fact]
    public void TypedReads()
    {
        Sample t = Sample.Instance();
        Assert.Equal(12, t.getIntById("1", "num"));
        Assert.Equal(-1, t.getIntById("3", "num"));
        Assert.Equal(new[] { "a", "b", "c" }, t.getArrayById("1", "list"));
        Assert.Empty(t.getArrayById("3", "list"));
        Vector3 v = t.GetVect3ById("1", "pos");
        Assert.Equal(new[] { 1f, 2f, 3f }, new[] { v.x, v.y, v.z });
        v = t.GetVect3ById("3", "pos");
        Assert.Equal(new[] { 0f, 0f, 0f }, new[] { v.x, v.y, v.z });
    }
}
