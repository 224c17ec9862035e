/*
 * Gives ObjectsComparerBase a comparer for Conf that leaves Id, ConcurrencyStamp and TenantId out
 * of every comparison, along with whatever the audit and extra-property extension calls exclude.
 */
using IxbeRio.ObjectsComparer;
using IxbeRio.ObjectsComparer.Extensions;
using IxbeRio.ScapDrarevex.Takeoff;

namespace IxbeRio.ScapDrarevex.ObjectsComparers
{
    public class ConfObjectsComparer: ObjectsComparerBase<Conf>
    {
        protected override global::ObjectsComparer.Comparer<Conf> InitializeComparer()
        {
            return new global::ObjectsComparer.Comparer<Conf>()
                .IgnoreFullAuditedObjectProperties()
                .IgnoreExtraProperties()
                .Ignore(x => x.Id)
                .Ignore(x => x.ConcurrencyStamp)
                .Ignore(x => x.TenantId);
        }
    }
}
