namespace IxbeRio.ScapDrarevex.Localization;

/// <summary>
/// The module's texts, read from Localization/ScapDrarevex/*.json.
/// </summary>
public class ScapDrarevexResource
{
}
