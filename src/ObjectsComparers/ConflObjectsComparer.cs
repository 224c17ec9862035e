/*
 * Builds the Confl comparer, dropping Id, ConcurrencyStamp, TenantId and whatever the two
 * extension calls exclude.
 */
using IxbeRio.ObjectsComparer;
using IxbeRio.ObjectsComparer.Extensions;
using IxbeRio.ScapDrarevex.Landing;

namespace IxbeRio.ScapDrarevex.ObjectsComparers
{
    public class ConflObjectsComparer : ObjectsComparerBase<Confl>
    {
        protected override global::ObjectsComparer.Comparer<Confl> InitializeComparer()
        {
            // global:: is needed because IxbeRio.ObjectsComparer would otherwise win the name
            // lookup inside this namespace.
            return new global::ObjectsComparer.Comparer<Confl>()
                .IgnoreFullAuditedObjectProperties()
                .IgnoreExtraProperties()
                .Ignore(x => x.Id)
                .Ignore(x => x.ConcurrencyStamp)
                .Ignore(x => x.TenantId);
        }
    }
}
