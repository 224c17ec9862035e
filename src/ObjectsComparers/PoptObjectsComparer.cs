/*
 * Sets up the comparer for Popt: the library comparer ignores Id, ConcurrencyStamp and TenantId,
 * plus the members dropped by the audit and extra-property extensions.
 */
using IxbeRio.ObjectsComparer;
using IxbeRio.ObjectsComparer.Extensions;
using IxbeRio.ScapDrarevex.Takeoff;

namespace IxbeRio.ScapDrarevex.ObjectsComparers
{
    public class PoptObjectsComparer : ObjectsComparerBase<Popt>
    {
        protected override global::ObjectsComparer.Comparer<Popt> InitializeComparer()
        {
            return new global::ObjectsComparer.Comparer<Popt>()
                .IgnoreFullAuditedObjectProperties()
                .IgnoreExtraProperties()
                .Ignore(x => x.Id)
                .Ignore(x => x.ConcurrencyStamp)
                .Ignore(x => x.TenantId);
        }
    }
}
