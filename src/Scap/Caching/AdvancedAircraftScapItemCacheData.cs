/*
 * Holds the list cached under the attribute's name; each entry puts a value at an index of a named
 * advanced array, with an effective time and an optional due time.
 */
using System;
using System.Collections.Generic;
using Volo.Abp.Caching;

namespace IxbeRio.ScapDrarevex.Scap.Caching;

[CacheName("ScapDrarevex:AdvancedAircraftScapData")]
public class AdvancedAircraftScapItemCacheData
{
    public List<AdvancedAircraftScapItemCacheItem> Items { get; set; }
}

public class AdvancedAircraftScapItemCacheItem
{
    public AdvancedScapArrayName ArrayName { get; set; }

    public int Index { get; set; }

    public double Value { get; set; }

    public DateTime EffectiveTime { get; set; }

    public DateTime? DueTime { get; set; }
}
