// Stands in for the maker's IxbeRio.ScapCommon library (deep copy of case parts).
using System.Reflection;
using System.Runtime.CompilerServices;

// In this namespace, not IxbeRio.ScapCommon.Extensions: ScapLdgManager calls DeepCopy with only
// IxbeRio.ScapCommon.Scap (of this library) imported, and ScapToManager imports both.
namespace IxbeRio.ScapCommon.Scap;

public static class DeepCopyExtensions
{
    private const BindingFlags DeclaredInstanceFields =
        BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

    /// <summary>
    /// A deep copy: a new object of the runtime type with every instance field (readonly ones,
    /// auto-property backing fields and base-class fields too) copied; primitives, enums and strings
    /// as they are, other objects (collections, items, units) copied in turn, so the copy shares no
    /// mutable part with the source. Objects referenced twice are copied once. Null gives null.
    /// </summary>
    public static T DeepCopy<T>(this T source) =>
        (T)Copy(source, new Dictionary<object, object>(ReferenceEqualityComparer.Instance))!;

    private static object? Copy(object? source, Dictionary<object, object> copies)
    {
        if (source == null || source is string || source.GetType().IsPrimitive || source is Enum || source is MemberInfo)
            return source;

        if (copies.TryGetValue(source, out var existing))
            return existing;

        if (source is Array array)
        {
            var arrayCopy = (Array)array.Clone();
            copies[source] = arrayCopy;
            for (var i = 0; i < array.Length; i++)
                arrayCopy.SetValue(Copy(array.GetValue(i), copies), i);
            return arrayCopy;
        }

        var copy = RuntimeHelpers.GetUninitializedObject(source.GetType());
        copies[source] = copy;
        for (var type = source.GetType(); type != null; type = type.BaseType)
        {
            foreach (var field in type.GetFields(DeclaredInstanceFields))
                field.SetValue(copy, Copy(field.GetValue(source), copies));
        }

        return copy;
    }
}
