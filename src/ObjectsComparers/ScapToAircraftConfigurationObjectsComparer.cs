/*
 * Compares takeoff aircraft configurations through a library comparer whose only exclusion is
 * ScapItems, so differences in that collection are not reported.
 */
using IxbeRio.ObjectsComparer;
using IxbeRio.ObjectsComparer.Extensions;
using IxbeRio.ScapDrarevex.Scap.Takeoff;

namespace IxbeRio.ScapDrarevex.ObjectsComparers
{
    public class ScapToAircraftConfigurationObjectsComparer : ObjectsComparerBase<ScapToAircraftConfiguration>
    {
        protected override global::ObjectsComparer.Comparer<ScapToAircraftConfiguration> InitializeComparer()
        {
            return new global::ObjectsComparer.Comparer<ScapToAircraftConfiguration>()
                .Ignore(x => x.ScapItems);
        }
    }
}
