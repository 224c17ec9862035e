// Stands in for the maker's IxbeRio.ScapCommon library (the case model rendered into and parsed from calculator files).
namespace IxbeRio.ScapCommon.Scap.ScapInterface;

/// <summary>One calculator case: its arrays by name and its single named values.</summary>
public class ScapCase
{
    public ScapCase(int number) => Number = number;

    public int Number { get; }

    public int OptionsTotalLineCount { get; set; }

    public Dictionary<string, ScapArray> ArrayMap { get; set; } = new();

    public Dictionary<string, ScapElement> ElementMap { get; set; } = new();
}

/// <summary>A named array; items by position.</summary>
public class ScapArray
{
    public ScapArray(string name) => Name = name;

    public string Name { get; }

    public Dictionary<int, ScapItem> ItemMap { get; set; } = new();
}

/// <summary>One item of an array.</summary>
public class ScapItem
{
    public ScapItem(int position, object value)
    {
        Position = position;
        Value = value;
    }

    public int Position { get; }

    public object Value { get; }
}

/// <summary>One named single value, as text.</summary>
public class ScapElement
{
    public ScapElement(string name, string value)
    {
        Name = name;
        Value = value;
    }

    public string Name { get; }

    public string Value { get; }
}
