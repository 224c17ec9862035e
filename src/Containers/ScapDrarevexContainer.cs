namespace IxbeRio.ScapDrarevex.Containers;

/// <summary>
/// The blob container that keeps the aircraft databases' files.
/// </summary>
public class ScapDrarevexContainer
{
}
