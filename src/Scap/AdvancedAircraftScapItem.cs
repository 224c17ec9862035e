/*
 * Stores one per-aircraft value override: a registration, the target array name, a position in
 * that array and a numeric value, in force from EffectiveTime until DueTime. Each row is scoped by
 * tenant and fully audited through the base aggregate root.
 */
using System;
using JetBrains.Annotations;
using Volo.Abp;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace IxbeRio.ScapDrarevex.Scap;

public class AdvancedAircraftScapItem : FullAuditedAggregateRoot<Guid>, IMultiTenant
{
    public virtual Guid? TenantId { get; set; }
    
    public virtual string AcReg { get; set; }    
    
    public virtual AdvancedScapArrayName ArrayName { get; set; }    
    
    public virtual int Index { get; set; }       
    
    public virtual double Value { get; set; }      
    
    public virtual string Remark { get; set; }

    public virtual DateTime EffectiveTime { get; set; }
    
    /// <summary>
    /// Null means no end; TakeoffManager treats it as DateTime.MaxValue when it checks a departure
    /// time.
    /// </summary>
    public virtual DateTime? DueTime { get; set; }

    public AdvancedAircraftScapItem() {}

    public AdvancedAircraftScapItem(Guid id, [NotNull] string acReg, AdvancedScapArrayName arrayName, int index, double value,
        string remark, DateTime effectiveTime, DateTime? dueTime = default)
        : base(id)
    {
        Check.NotNull(acReg, nameof(acReg));
        // The registration may be empty but is at most 10 characters; the remark is capped at
        // 1024.
        Check.Length(acReg, nameof(acReg), 10, 0);
        Check.Length(remark, nameof(remark), 1024, 0);

        AcReg = acReg;
        ArrayName = arrayName;
        Index = index;
        Value = value;
        Remark = remark;
        EffectiveTime = effectiveTime;
        DueTime = dueTime;
    }
}
