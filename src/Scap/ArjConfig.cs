/*
 * Holds the paths that are rendered into the job configuration file, plus the list of compute
 * parameter file names, which is filled in after construction.
 */
using System.Collections.Generic;

namespace IxbeRio.ScapDrarevex.Scap;

public class ArjConfig
{
    public ArjConfig(string logFilePath, string databasePath, string computeParaFolderPath)
    {
        LogFilePath = logFilePath;
        DatabasePath = databasePath;
        ComputeParaFolderPath = computeParaFolderPath;
    }
    public string LogFilePath { get; set; }
    public string DatabasePath { get; set; }
    public string ComputeParaFolderPath { get; set; }
    public List<string> ComputeParaFileNames { get; set; } = new();
}
