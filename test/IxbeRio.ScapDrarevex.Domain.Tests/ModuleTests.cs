/*
 * Starts the module through the test base and resolves each manager interface, checking that it is
 * bound to the expected concrete class. A broken registration then fails here rather than in a
 * behaviour test.
 */
using IxbeRio.ScapDrarevex.Basis;
using IxbeRio.ScapDrarevex.Landing;
using IxbeRio.ScapDrarevex.Scap.Landing;
using IxbeRio.ScapDrarevex.Scap.Takeoff;
using IxbeRio.ScapDrarevex.Takeoff;
using Xunit;

namespace IxbeRio.ScapDrarevex;

public class ModuleTests : ScapDrarevexTestBase
{
    [Fact]
    public void Module_starts_and_every_manager_resolves()
    {
        // Assert.IsType demands the exact class, so a subclass bound in its place fails too.
        Assert.IsType<TakeoffManager>(Get<ITakeoffManager>());
        Assert.IsType<LandingManager>(Get<ILandingManager>());
        Assert.IsType<ScapToManager>(Get<IScapToManager>());
        Assert.IsType<ScapLdgManager>(Get<IScapLdgManager>());
        Assert.IsType<AircraftDatabaseManager>(Get<IAircraftDatabaseManager>());
        Assert.IsType<PoptManager>(Get<IPoptManager>());
        Assert.IsType<ConfManager>(Get<IConfManager>());
        Assert.IsType<PoptlManager>(Get<IPoptlManager>());
        Assert.IsType<ConflManager>(Get<IConflManager>());
    }
}
