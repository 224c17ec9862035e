// Stands in for the maker's IxbeRio.ScapCommon library (turning case objects into the ScapCase model).
using System.Globalization;
using System.Reflection;
using IxbeRio.ScapCommon.Attributes;
using IxbeRio.ScapCommon.Data;
using IxbeRio.ScapCommon.Scap.Interface;
using IxbeRio.ScapCommon.Scap.ScapInterface;
using IxbeRio.ScapCommon.Scap.Takeoff;

namespace IxbeRio.ScapCommon.Extensions;

public static class ScapCaseExtensions
{
    private const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    /// <summary>
    /// Builds the case: ElementMap from the [ScapElement] properties of the root and of its parts
    /// (its public properties holding an IHasScapItems or IHasScapElements), formatted with the
    /// invariant culture, null values left out; ArrayMap with one array per part that implements
    /// IHasScapItems and has at least one item: items from [ScapItem] and [ScapItemGetter]
    /// properties (enums as their number, nulls left out), then the part's ScapItems replace items
    /// of the same position.
    /// </summary>
    public static ScapCase ToScapCase(this IScapCaseConvertible source, int number, int optionsTotalLineCount = 1)
    {
        var scapCase = new ScapCase(number) { OptionsTotalLineCount = optionsTotalLineCount };

        var members = new List<object> { source };
        foreach (var property in source.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public))
        {
            if (property.GetIndexParameters().Length > 0 || property.PropertyType.IsValueType ||
                property.PropertyType == typeof(string) || property.GetMethod == null)
                continue;
            var value = property.GetValue(source);
            if (value is (IHasScapItems or IHasScapElements) && !members.Contains(value, ReferenceEqualityComparer.Instance))
                members.Add(value);
        }

        foreach (var member in members)
        {
            AddElements(scapCase, member);
            if (member is IHasScapItems hasItems)
                AddArray(scapCase, hasItems);
        }

        return scapCase;
    }

    /// <summary>
    /// When <paramref name="source"/>'s ArrayName is <paramref name="arrayName"/>, sets item
    /// <paramref name="index"/> of its ScapItems to <paramref name="value"/> (replacing one of the
    /// same position); otherwise leaves it unchanged. Returns <paramref name="source"/>.
    /// </summary>
    public static T WithArrayItem<T>(this T source, string arrayName, int index, double value)
        where T : IHasScapItems
    {
        if (!string.Equals(source.ArrayName, arrayName, StringComparison.Ordinal))
            return source;

        foreach (var old in source.ScapItems.Where(x => x.Position == index).ToList())
            source.ScapItems.Remove(old);
        source.ScapItems.Add(new ScapItem(index, value));
        return source;
    }

    /// <summary>The obstacle array of the data (metres and feet); null or no obstacle gives an empty one.</summary>
    public static ScapToObstacleData ToScapToObstacleData(this ObstacleData? obstacleData)
    {
        if (obstacleData?.Obstacles == null || obstacleData.Obstacles.Count == 0)
            return new ScapToObstacleData();

        return new ScapToObstacleData(
            obstacleData.Obstacles.Where(o => o != null)
                .Select(o => (o.DistanceFromRunwayEndInMeters, o.HeightInFeet)));
    }

    private static void AddElements(ScapCase scapCase, object member)
    {
        foreach (var property in member.GetType().GetProperties(AnyInstance))
        {
            var attribute = property.GetCustomAttribute<ScapElementAttribute>(true);
            if (attribute == null || property.GetMethod == null || property.GetIndexParameters().Length > 0)
                continue;

            var value = property.GetValue(member);
            if (value == null)
                continue;

            var text = string.Format(CultureInfo.InvariantCulture, attribute.Format, value);
            scapCase.ElementMap[attribute.Name] = new ScapElement(attribute.Name, text);
        }
    }

    private static void AddArray(ScapCase scapCase, IHasScapItems part)
    {
        var items = new SortedDictionary<int, object>();

        foreach (var property in part.GetType().GetProperties(AnyInstance))
        {
            var index = property.GetCustomAttribute<ScapItemAttribute>(true)?.Index ??
                        property.GetCustomAttribute<ScapItemGetterAttribute>(true)?.Index;
            if (index.HasValue && ToItemValue(property.GetValue(part)) is { } value)
                items[index.Value] = value;
        }

        foreach (var scapItem in part.ScapItems)
        {
            if (ToItemValue(scapItem.Value) is { } value)
                items[scapItem.Position] = value;
        }

        if (items.Count == 0)
            return;

        var array = new ScapArray(part.ArrayName);
        scapCase.ArrayMap[part.ArrayName] = array;
        foreach (var (index, value) in items)
            array.ItemMap[index] = new ScapItem(index, value);
    }

    private static object? ToItemValue(object? value) =>
        value is Enum e ? Convert.ToInt32(e, CultureInfo.InvariantCulture) : value;
}
