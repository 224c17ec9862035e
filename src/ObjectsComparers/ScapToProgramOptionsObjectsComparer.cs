/*
 * Builds the takeoff program options comparer; ScapItems is ignored, so two option sets holding
 * different item collections can still compare equal.
 */
using IxbeRio.ObjectsComparer;
using IxbeRio.ObjectsComparer.Extensions;
using IxbeRio.ScapDrarevex.Scap.Takeoff;

namespace IxbeRio.ScapDrarevex.ObjectsComparers
{
    public class ScapToProgramOptionsObjectsComparer : ObjectsComparerBase<ScapToProgramOptions>
    {
        protected override global::ObjectsComparer.Comparer<ScapToProgramOptions> InitializeComparer()
        {
            return new global::ObjectsComparer.Comparer<ScapToProgramOptions>()
                .Ignore(x => x.ScapItems);
        }
    }
}
