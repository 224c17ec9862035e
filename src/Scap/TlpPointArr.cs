namespace IxbeRio.ScapDrarevex.Scap;

/// <summary>
/// The weather point rendered into the ".ARR" file beside each case file.
/// </summary>
public class TlpPointArr
{
    /// <summary>
    ///     逆风顺风分量，即集成风（米每秒）
    /// </summary>
    public double WindComponent { get; set; }

    /// <summary>
    ///     高度层值（米）
    /// </summary>
    public double AltitudeValue { get; set; }

    /// <summary>
    ///     温度值
    /// </summary>
    public double Temperature { get; set; }
}
