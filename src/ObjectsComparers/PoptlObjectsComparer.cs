/*
 * Sets up the Poptl comparer the same way as the Popt one: Id, ConcurrencyStamp and TenantId are
 * ignored, as are members the audit and extra-property extensions exclude.
 */
using IxbeRio.ObjectsComparer;
using IxbeRio.ObjectsComparer.Extensions;
using IxbeRio.ScapDrarevex.Landing;

namespace IxbeRio.ScapDrarevex.ObjectsComparers
{
    public class PoptlObjectsComparer : ObjectsComparerBase<Poptl>
    {
        protected override global::ObjectsComparer.Comparer<Poptl> InitializeComparer()
        {
            return new global::ObjectsComparer.Comparer<Poptl>()
                .IgnoreFullAuditedObjectProperties()
                .IgnoreExtraProperties()
                .Ignore(x => x.Id)
                .Ignore(x => x.ConcurrencyStamp)
                .Ignore(x => x.TenantId);
        }
    }
}
