/*
 * Checks two things. First, the object comparers registered by the module ignore ids, audit times,
 * tenant and concurrency stamp on entities, and ignore raw array items added with WithArrayItem on
 * case parts, while a change in any mapped value makes objects unequal. Second, the parser's
 * regular expressions capture array items, quoted strings and result block headers, but only for
 * the name they were built for.
 */
using IxbeRio.ObjectsComparer;
using IxbeRio.ScapCommon.Extensions;
using IxbeRio.ScapDrarevex.Scap;
using IxbeRio.ScapDrarevex.Scap.Landing;
using IxbeRio.ScapDrarevex.Scap.Parsers;
using IxbeRio.ScapDrarevex.Scap.Takeoff;
using Volo.Abp.Domain.Entities.Auditing;
using Xunit;

namespace IxbeRio.ScapDrarevex;

/// <summary>The module's registered object comparers and the parser's regular expressions.</summary>
public class ComparerAndPatternTests : ScapDrarevexTestBase
{
    /// <summary>Gives the entity the audit times, tenant and concurrency stamp a stored row would carry.</summary>
    private static T Stored<T>(T entity) where T : FullAuditedAggregateRoot<Guid>
    {
        // Stored fills the fields a persisted row would carry. TenantId is set through dynamic
        // because the base type has no such property, so an entity type without a settable
        // TenantId fails at run time.
        entity.CreationTime = DateTime.Now.AddDays(-1);
        entity.LastModificationTime = DateTime.Now;
        entity.ConcurrencyStamp = "stored";
        ((dynamic)entity).TenantId = Guid.NewGuid();
        return entity;
    }

    [Fact]
    public void Entities_with_the_same_values_are_equal_whatever_their_ids_and_audit_fields()
    {
        var comparer = Get<IObjectsComparerFactory>();

        // Each Samples builder takes an optional override; changing that one value must break
        // equality.
        Assert.True(comparer.IsEqual(Samples.Popt(), Stored(Samples.Popt())));
        Assert.False(comparer.IsEqual(Samples.Popt(), Stored(Samples.Popt(weight: 50001))));
        Assert.True(comparer.IsEqual(Samples.Conf(), Stored(Samples.Conf())));
        Assert.False(comparer.IsEqual(Samples.Conf(), Stored(Samples.Conf(antiIcing: AntiIcing.On))));
        Assert.True(comparer.IsEqual(Samples.Poptl(), Stored(Samples.Poptl())));
        Assert.False(comparer.IsEqual(Samples.Poptl(), Stored(Samples.Poptl(dv: 0))));
        Assert.True(comparer.IsEqual(Samples.Confl(), Stored(Samples.Confl())));
        Assert.False(comparer.IsEqual(Samples.Confl(), Stored(Samples.Confl(melBrake: MelBrake.UpTo2))));
    }

    [Fact]
    public void Case_parts_are_equal_despite_different_scap_items()
    {
        var comparer = Get<IObjectsComparerFactory>();
        var popt = new ScapToProgramOptions(V1VrChoice.Configured, V2VsChoice.Both);
        // An extra POPT item written with WithArrayItem does not count, but a constructor value
        // such as togaTimeLimit does.
        Assert.True(comparer.IsEqual(popt, new ScapToProgramOptions(V1VrChoice.Configured, V2VsChoice.Both).WithArrayItem("POPT", 5, 2)));
        Assert.False(comparer.IsEqual(popt, new ScapToProgramOptions(V1VrChoice.Configured, V2VsChoice.Both, togaTimeLimit: 10)));

        var poptl = new ScapLdgProgramOptions();
        Assert.True(comparer.IsEqual(poptl, new ScapLdgProgramOptions().WithArrayItem("POPTL", 3, 1)));
        // Setting the surface contamination condition counts as a real difference.
        Assert.False(comparer.IsEqual(poptl, new ScapLdgProgramOptions().WithSurfaceContaminationCondition(SurfaceContaminationCondition.Wet)));

        var conf = new ScapToAircraftConfiguration();
        Assert.True(comparer.IsEqual(conf, new ScapToAircraftConfiguration().WithArrayItem("CONF", 2, 1)));
        // A different takeoff configuration in the constructor makes the parts unequal.
        Assert.False(comparer.IsEqual(conf, new ScapToAircraftConfiguration(TakeoffConfiguration.Conf1)));

        var confl = new ScapLdgAircraftConfiguration();
        Assert.True(comparer.IsEqual(confl, new ScapLdgAircraftConfiguration().WithArrayItem("CONFL", 2, 1)));
        Assert.False(comparer.IsEqual(confl, new ScapLdgAircraftConfiguration(ApproachConfiguration.Flap1)));
    }

    [Fact]
    public void Patterns_capture_array_items_quoted_strings_and_result_blocks()
    {
        // Matching ignores case and spaces inside the parentheses, and keeps the sign and decimal
        // of the value while leaving out the trailing "! comment".
        var item = ScapRegexPatterns.GetArrayNamePositionPattern("POPT").Match("popt( 12)= -3.5 ! comment");
        Assert.True(item.Success);
        Assert.Equal("12", item.Groups["position"].Value);
        Assert.Equal("-3.5", item.Groups["value"].Value);
        // The pattern is built for one array name, so a POPT line does not match the CONF pattern.
        Assert.DoesNotMatch(ScapRegexPatterns.GetArrayNamePositionPattern("CONF"), "POPT(7) = 1");

        // The value group holds the text without its quotes.
        var text = ScapRegexPatterns.GetStringPattern("APTIDT").Match("APTIDT = \"ZBAA\"");
        Assert.Equal("APTIDT", text.Groups["elementName"].Value);
        Assert.Equal("ZBAA", text.Groups["value"].Value);
        Assert.DoesNotMatch(ScapRegexPatterns.GetStringPattern("APTIDT"), "RWYNBR = \"09L\"");

        // Header lines naming MTOW or MLW with a (KG) unit match in either case. A line carrying a
        // value, or a header with a (KT) unit, does not.
        Assert.Matches(ScapRegexPatterns.ResultBlockPattern, "MTOW    V1    VR    V2 (KG)");
        Assert.Matches(ScapRegexPatterns.ResultBlockPattern, "mlw (kg)");
        Assert.DoesNotMatch(ScapRegexPatterns.ResultBlockPattern, "MTOW 65000");
        Assert.DoesNotMatch(ScapRegexPatterns.ResultBlockPattern, "V1 V2 (KT)");
    }
}
