/*
 * Keys that cache by AcReg and array name; ToString joins them with an underscore, so AcReg "X1"
 * with array name A gives "X1_A".
 */
namespace IxbeRio.ScapDrarevex.Scap.Caching;

public class AdvancedAircraftScapItemCacheKey
{
    public string AcReg { get; set; }
    public AdvancedScapArrayName ArrayName { get; set; }

    public AdvancedAircraftScapItemCacheKey(string acReg, AdvancedScapArrayName arrayName)
    {
        AcReg = acReg;
        ArrayName = arrayName;
    }

    public override string ToString()
    {
        return $"{AcReg}_{ArrayName}";
    }
}
