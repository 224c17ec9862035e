// Stand-in for the vendor's Windows calculator arj_all_exe_publish.exe: same command line, files and output form, plain formula.
//
// Run: DrarevexCalculator <job configuration file name>, with the working folder as current directory
// (for example: dotnet DrarevexCalculator.dll _ARJConfig_1a2b3c.txt).
//
// Job configuration (written by the DrarevexArjConfig template), one KEY=VALUE a line:
//   LogFilePath=...            log file; one line is appended per case
//   DatabasePath=...           aircraft data package; must exist, else an error is logged and the exit code is 2
//   ComputeParaFolderPath=...  parameter folder, e.g. .\Para (backslashes are read as separators)
//   ComputeParaFileName=NAME   once per case: reads <folder>/TLP/NAME.IN, writes <folder>/TLP/NAME.OUT
//
// A case is takeoff when it has a POPT array, else landing.
// Formula, with the case's own values (L runway length in m, W wind component in kt with headwind
// positive, T temperature in degrees C, CAP selected maximum computational weight in kg; no cap when CAP is
// missing or 0):
//   wind term  = 100 * W for a headwind, 500 * W for a tailwind (W < 0)
//   Takeoff:   L = RWYD(3) TORA, W = XMET(2), T = XMET(6), CAP = POPT(24)
//              RWYW = 12 * L + wind term - 250 * max(0, T - 15)      runway-limited weight, kg
//              MTOW = max(0, min(CAP, RWYW)); VR = 90 + 0.9 * MTOW / 1000; V1 = VR - 4; V2 = VR + 6 (kt CAS)
//              ruled out (runway too short) when RWYW < 25000 kg (about TORA < 2080 m, calm, 15 C)
//   Landing:   L = RWYDL(2) LDA, W = XMETL(2), T = XMETL(6), CAP = POPTL(9)
//              RWYW = 13 * L + wind term - 200 * max(0, T - 15)
//              MLW = max(0, min(CAP, RWYW)); VREF = 80 + MLW / 1000; VAPP = VREF + 5 (kt CAS)
//              ruled out (runway too short) when RWYW < 20000 kg (about LDA < 1540 m, calm, 15 C)
// A ruled-out case still gets its table (with the weight computed) and an &ErrorInfo block ended by "/".
//
// Output <NAME>.OUT (the text form DrarevexScapCasesParser reads):
//   ! comment line
//   APTIDT=..., RWYNBR=..., MISCLA=...   echoed from the case exactly as written there (quoted)
//   MTOW V1CAS VRCAS V2CAS | KG KT KT KT | values     (landing: MLW VREF VAPP | KG KT KT | values)
//   CLIMIT(1..5)= (landing CLIMIL): 1 limiting code (1 runway length, 2 selected maximum weight),
//                 2 runway-limited weight kg, 3 runway length m, 4 wind kt, 5 temperature C
//   &ErrorInfo, message lines, /         only when the case is ruled out
// Exit codes: 0 done (case errors are in the .OUT files), 1 no configuration, 2 database file missing.

using System.Globalization;
using System.Text;

var inv = CultureInfo.InvariantCulture;

if (args.Length < 1)
{
    Console.Error.WriteLine("usage: DrarevexCalculator <job configuration file name>");
    return 1;
}

var configPath = LocalPath(args[0]);
if (!File.Exists(configPath))
{
    Console.Error.WriteLine($"job configuration not found: {configPath}");
    return 1;
}

var config = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
var caseNames = new List<string>();
foreach (var rawLine in File.ReadAllLines(configPath))
{
    var line = rawLine.Trim();
    var eq = line.IndexOf('=');
    if (line.Length == 0 || line.StartsWith('!') || line.StartsWith('#') || eq <= 0)
        continue;
    var key = line[..eq].Trim();
    var value = line[(eq + 1)..].Trim();
    if (key.Equals("ComputeParaFileName", StringComparison.OrdinalIgnoreCase))
    {
        if (value.Length > 0) caseNames.Add(value);
    }
    else
    {
        config[key] = value;
    }
}

string? logPath = config.TryGetValue("LogFilePath", out var lp) && lp.Length > 0 ? LocalPath(lp) : null;

void Log(string message)
{
    var text = $"{DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff", inv)} {message}{Environment.NewLine}";
    if (logPath == null)
    {
        Console.Error.Write(text);
        return;
    }
    var dir = Path.GetDirectoryName(logPath);
    if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
    File.AppendAllText(logPath, text);
}

var databasePath = LocalPath(config["DatabasePath"]);
if (!File.Exists(databasePath))
{
    Log($"ERROR database file not found: {databasePath}");
    return 2;
}

var tlpFolder = Path.Combine(LocalPath(config["ComputeParaFolderPath"]), "TLP");
foreach (var name in caseNames)
{
    var inPath = Path.Combine(tlpFolder, name + ".IN");
    var scapCase = Namelist.Parse(File.ReadAllLines(inPath));
    var errors = new List<string>();

    var result = Compute(scapCase, errors);
    File.WriteAllText(Path.Combine(tlpFolder, name + ".OUT"), Render(name, scapCase, result, errors), new UTF8Encoding(false));

    var summary = $"{(result.Takeoff ? "TAKEOFF MTOW" : "LANDING MLW")} {F0(result.Weight)} KG";
    Log($"{name} APTIDT {Unquote(scapCase.Element("APTIDT"))} RWYNBR {Unquote(scapCase.Element("RWYNBR"))} " +
        $"{summary} {(errors.Count == 0 ? "OK" : "ERROR " + string.Join("; ", errors))}");
}

return 0;

// Backslashes are separators on every OS; relative paths resolve against the current directory.
static string LocalPath(string path)
{
    if (Path.DirectorySeparatorChar != '\\')
        path = path.Replace('\\', Path.DirectorySeparatorChar);
    return Path.GetFullPath(path);
}

static string F0(double value) => Math.Round(value).ToString("0", CultureInfo.InvariantCulture);
static string F1(double value) => Math.Round(value, 1).ToString("0.0", CultureInfo.InvariantCulture);
static string Unquote(string? value) => value?.Trim('"') ?? "-";

static Result Compute(Namelist c, List<string> errors)
{
    var takeoff = c.Arrays.ContainsKey("POPT");
    var (rwy, rwyItem, xmet, popt, capItem) = takeoff ? ("RWYD", 3, "XMET", "POPT", 24) : ("RWYDL", 2, "XMETL", "POPTL", 9);
    var length = c.Item(rwy, rwyItem)!.Value;
    var wind = c.Item(xmet, 2)!.Value;
    var temperature = c.Item(xmet, 6)!.Value;
    var cap = c.Item(popt, capItem);

    var windTerm = (wind < 0 ? 500 : 100) * wind;
    var runwayWeight = takeoff
        ? 12 * length + windTerm - 250 * Math.Max(0, temperature - 15)
        : 13 * length + windTerm - 200 * Math.Max(0, temperature - 15);
    var capped = cap is > 0 && cap.Value < runwayWeight;
    var weight = Math.Max(0, capped ? cap!.Value : runwayWeight);
    var floor = takeoff ? 25000 : 20000;
    if (runwayWeight < floor)
        errors.Add($"RUNWAY TOO SHORT: {(takeoff ? "TORA" : "LDA")} {F0(length)} M GIVES {F0(runwayWeight)} KG, BELOW THE {floor} KG FLOOR");

    double[] speeds = takeoff
        ? [90 + 0.9 * weight / 1000 - 4, 90 + 0.9 * weight / 1000, 90 + 0.9 * weight / 1000 + 6]
        : [80 + weight / 1000, 80 + weight / 1000 + 5];
    return new Result(takeoff, weight, speeds, capped ? 2 : 1, runwayWeight, length, wind, temperature);
}

static string Render(string name, Namelist c, Result r, List<string> errors)
{
    var sb = new StringBuilder();
    sb.Append("! DrarevexCalculator stand-in output of ").Append(name).Append(r.Takeoff ? " (takeoff)" : " (landing)").Append('\n');
    foreach (var element in new[] { "APTIDT", "RWYNBR", "MISCLA" })
    {
        var value = c.Element(element);
        if (value != null) sb.Append(element).Append('=').Append(value).Append('\n');
    }

    sb.Append(r.Takeoff ? "MTOW V1CAS VRCAS V2CAS\nKG KT KT KT\n" : "MLW VREF VAPP\nKG KT KT\n");
    sb.Append(F0(r.Weight));
    foreach (var speed in r.Speeds) sb.Append(' ').Append(F1(speed));
    sb.Append('\n');
    var array = r.Takeoff ? "CLIMIT" : "CLIMIL";
    double[] items = [r.LimitCode, Math.Round(r.RunwayWeight), r.Length, r.Wind, r.Temperature];
    for (var i = 0; i < items.Length; i++)
        sb.Append(array).Append('(').Append(i + 1).Append(")=").Append(items[i].ToString("R", CultureInfo.InvariantCulture)).Append('\n');

    if (errors.Count > 0)
    {
        sb.Append("&ErrorInfo\n");
        foreach (var error in errors) sb.Append(error).Append('\n');
        sb.Append("/\n");
    }

    return sb.ToString();
}

record Result(bool Takeoff, double Weight, double[] Speeds, int LimitCode, double RunwayWeight, double Length,
    double Wind, double Temperature);

// A namelist file: "&NAME" opens a block, "/" closes it, "NAME(i)=number" is an array item, "NAME=value" an
// element (value kept as written, quotes included); '!' starts a comment.
class Namelist
{
    public Dictionary<string, Dictionary<int, double>> Arrays { get; } = new(StringComparer.OrdinalIgnoreCase);
    public Dictionary<string, string> Elements { get; } = new(StringComparer.OrdinalIgnoreCase);

    public double? Item(string array, int position) =>
        Arrays.TryGetValue(array, out var items) && items.TryGetValue(position, out var value) ? value : null;

    public string? Element(string name) => Elements.GetValueOrDefault(name);

    public static Namelist Parse(IEnumerable<string> lines)
    {
        var result = new Namelist();
        var lineNumber = 0;
        foreach (var rawLine in lines)
        {
            lineNumber++;
            var bang = rawLine.IndexOf('!');
            var line = (bang == -1 ? rawLine : rawLine[..bang]).Trim();
            if (line.Length == 0 || line[0] == '&' || line[0] == '/')
                continue;
            var eq = line.IndexOf('=');
            if (eq <= 0)
                throw new FormatException($"line {lineNumber} is not an assignment");
            var target = line[..eq].Trim();
            var value = line[(eq + 1)..].Trim();
            var paren = target.IndexOf('(');
            if (paren == -1)
            {
                result.Elements[target] = value;
                continue;
            }

            var close = target.IndexOf(')', paren);
            if (close == -1 ||
                !int.TryParse(target[(paren + 1)..close], NumberStyles.Integer, CultureInfo.InvariantCulture, out var position) ||
                !double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out var number))
                throw new FormatException($"line {lineNumber} is not an array item NAME(i)=number");
            var name = target[..paren].Trim();
            if (!result.Arrays.TryGetValue(name, out var items))
                result.Arrays[name] = items = new Dictionary<int, double>();
            items[position] = number;
        }

        return result;
    }
}
