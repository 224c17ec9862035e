/*
 * Compares landing program options while ignoring the ScapItems collection, so the items it holds
 * never decide whether two option objects differ.
 */
using IxbeRio.ObjectsComparer;
using IxbeRio.ObjectsComparer.Extensions;
using IxbeRio.ScapDrarevex.Scap.Landing;

namespace IxbeRio.ScapDrarevex.ObjectsComparers
{
    public class ScapLdgProgramOptionsObjectsComparer : ObjectsComparerBase<ScapLdgProgramOptions>
    {
        protected override global::ObjectsComparer.Comparer<ScapLdgProgramOptions> InitializeComparer()
        {
            return new global::ObjectsComparer.Comparer<ScapLdgProgramOptions>()
                .Ignore(x => x.ScapItems);
        }
    }
}
