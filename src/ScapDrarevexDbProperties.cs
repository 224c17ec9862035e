/*
 * Holds the connection string name, table prefix and schema for this module's database mapping.
 */
namespace IxbeRio.ScapDrarevex;

public static class ScapDrarevexDbProperties
{
    public const string ConnectionStringName = "ScapDrarevex";

    public static string DbTablePrefix { get; set; } = "ScapDrarevex";

    public static string? DbSchema { get; set; } = null;
}
