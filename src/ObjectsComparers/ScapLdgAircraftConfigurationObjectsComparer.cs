/*
 * Compares landing aircraft configurations with a library comparer that ignores only ScapItems;
 * unlike the Conf and Popt comparers, no audit, identity or tenant members are excluded.
 */
using IxbeRio.ObjectsComparer;
using IxbeRio.ObjectsComparer.Extensions;
using IxbeRio.ScapDrarevex.Scap.Landing;

namespace IxbeRio.ScapDrarevex.ObjectsComparers
{
    public class ScapLdgAircraftConfigurationObjectsComparer : ObjectsComparerBase<ScapLdgAircraftConfiguration>
    {
        protected override global::ObjectsComparer.Comparer<ScapLdgAircraftConfiguration> InitializeComparer()
        {
            return new global::ObjectsComparer.Comparer<ScapLdgAircraftConfiguration>()
                .Ignore(x => x.ScapItems);
        }
    }
}
