// Stands in for the maker's IxbeRio.ScapCommon library (attributes that tie case properties to calculator names).
namespace IxbeRio.ScapCommon.Attributes;

/// <summary>A named single value of the case file, written as NAME=string.Format(format, value).</summary>
[AttributeUsage(AttributeTargets.Property, Inherited = true)]
public class ScapElementAttribute : Attribute
{
    public ScapElementAttribute(string name, string format)
    {
        Name = name;
        Format = format;
    }

    public string Name { get; }
    public string Format { get; }
    public string? Description { get; set; }
}

/// <summary>Item <see cref="Index"/> of the owner's array, read and written through the property.</summary>
[AttributeUsage(AttributeTargets.Property, Inherited = true)]
public class ScapItemAttribute : Attribute
{
    public ScapItemAttribute(int index) => Index = index;

    public int Index { get; }
    public string? Description { get; set; }
}

/// <summary>Item <see cref="Index"/> written from this property.</summary>
[AttributeUsage(AttributeTargets.Property, Inherited = true)]
public class ScapItemGetterAttribute : Attribute
{
    public ScapItemGetterAttribute(int index) => Index = index;

    public int Index { get; }
    public string? Description { get; set; }
}

/// <summary>Item <see cref="Index"/> read back into this property; never written.</summary>
[AttributeUsage(AttributeTargets.Property, Inherited = true)]
public class ScapItemSetterAttribute : Attribute
{
    public ScapItemSetterAttribute(int index) => Index = index;

    public int Index { get; }
}

/// <summary>A collection filled from the items of the array <see cref="ArrayName"/>, each formatted with <see cref="Format"/>.</summary>
[AttributeUsage(AttributeTargets.Property, Inherited = true)]
public class ScapCollectionAttribute : Attribute
{
    public ScapCollectionAttribute(string arrayName, string format)
    {
        ArrayName = arrayName;
        Format = format;
    }

    public string ArrayName { get; }
    public string Format { get; }
}
