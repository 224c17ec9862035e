// Stands in for the maker's IxbeRio.ScapCommon library (deep copy of case parts).
using System.Collections.Concurrent;
using System.Reflection;
using System.Runtime.CompilerServices;

// In this namespace, not IxbeRio.ScapCommon.Extensions: ScapLdgManager calls DeepCopy with only
// IxbeRio.ScapCommon.Scap (of this library) imported, and ScapToManager imports both.
namespace IxbeRio.ScapCommon.Scap;

public static class DeepCopyExtensions
{
    private const BindingFlags DeclaredInstanceFields =
        BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

    private static readonly ConcurrentDictionary<Type, FieldInfo[]> FieldsCache = new();
    private static readonly ConcurrentDictionary<Type, bool> PlainCache = new();

    /// <summary>
    /// A deep copy: a new object of the runtime type with every instance field (readonly ones,
    /// auto-property backing fields and base-class fields too) copied; value types without
    /// references and strings as they are, other objects (collections, items, units) copied in
    /// turn, so the copy shares no mutable part with the source. Objects referenced twice are
    /// copied once, so the shape of the graph is kept. Null gives null.
    /// </summary>
    public static T DeepCopy<T>(this T source)
    {
        if (source == null)
            return default!;
        return (T)Copy(source, new Dictionary<object, object>(ReferenceEqualityComparer.Instance))!;
    }

    private static object? Copy(object? source, Dictionary<object, object> copies)
    {
        if (source == null)
            return null;

        var type = source.GetType();
        if (IsShared(type) || IsPlain(type))
            return source;

        if (copies.TryGetValue(source, out var existing))
            return existing;

        if (source is Array array)
        {
            var arrayCopy = (Array)array.Clone();
            copies[source] = arrayCopy;
            if (!IsPlain(type.GetElementType()!))
                CopyArrayElements(array, arrayCopy, copies);
            return arrayCopy;
        }

        var copy = RuntimeHelpers.GetUninitializedObject(type);
        copies[source] = copy;
        foreach (var field in GetFields(type))
        {
            var value = field.GetValue(source);
            field.SetValue(copy, value == null || IsPlain(field.FieldType) ? value : Copy(value, copies));
        }

        return copy;
    }

    private static void CopyArrayElements(Array source, Array target, Dictionary<object, object> copies)
    {
        if (source.Length == 0)
            return;

        var indices = new int[source.Rank];
        for (var d = 0; d < source.Rank; d++)
            indices[d] = source.GetLowerBound(d);

        while (true)
        {
            target.SetValue(Copy(source.GetValue(indices), copies), indices);

            var dimension = source.Rank - 1;
            while (dimension >= 0 && ++indices[dimension] > source.GetUpperBound(dimension))
            {
                indices[dimension] = source.GetLowerBound(dimension);
                dimension--;
            }

            if (dimension < 0)
                return;
        }
    }

    private static FieldInfo[] GetFields(Type type) => FieldsCache.GetOrAdd(type, t =>
    {
        var fields = new List<FieldInfo>();
        for (var current = t; current != null && current != typeof(object); current = current.BaseType)
            fields.AddRange(current.GetFields(DeclaredInstanceFields));
        return fields.ToArray();
    });

    /// <summary>Objects kept as they are: strings, types, reflection members, delegates and pointers.</summary>
    private static bool IsShared(Type type) =>
        type == typeof(string) || typeof(MemberInfo).IsAssignableFrom(type) ||
        typeof(Delegate).IsAssignableFrom(type) || type.IsPointer || type == typeof(Pointer);

    /// <summary>A field type whose values hold no reference that could be mutated through a copy.</summary>
    private static bool IsPlain(Type type) => PlainCache.GetOrAdd(type, t => IsPlain(t, new HashSet<Type>()));

    private static bool IsPlain(Type type, HashSet<Type> visiting)
    {
        if (type.IsPrimitive || type.IsEnum || type.IsPointer || type == typeof(string) ||
            type == typeof(decimal) || type == typeof(DateTime) || type == typeof(DateTimeOffset) ||
            type == typeof(TimeSpan) || type == typeof(Guid))
            return true;
        if (!type.IsValueType)
            return false;
        if (!visiting.Add(type))
            return true;
        return GetFields(type).All(f => IsPlain(f.FieldType, visiting));
    }
}
