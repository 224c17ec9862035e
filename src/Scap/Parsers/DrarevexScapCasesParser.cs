/*
 * Turns one UTF-8 text file into a single ScapCase. Every line is trimmed and cut at its first
 * '!'. Lines containing '=' become scalar elements or indexed array items. A header line starting
 * with MTOW or MLW supplies names, and the line two below it supplies their values. The lines
 * between an &ErrorInfo line and the next line starting with '/' become an ErrorInfo array. A
 * later assignment overwrites an earlier one under the same key.
 */
using System.Globalization;
using System.Text;
using Volo.Abp.DependencyInjection;
using IxbeRio.ScapCommon.Scap.Parser;
using IxbeRio.ScapCommon.Scap.ScapInterface;

namespace IxbeRio.ScapDrarevex.Scap.Parsers
{
    internal class DrarevexScapCasesParser : IScapCasesParser<ScapDrarevexDomainModule>, ITransientDependency
    {
        public List<ScapCase> Parse(byte[] scapTextBytes)
        {
            var scapText = Encoding.UTF8.GetString(scapTextBytes);
            var lines = scapText
                .SplitToLines(StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
                .Select(line =>
                {
                    // Text from '!' onward is an explanation, so "TORA(3)=3200 ! note" becomes
                    // "TORA(3)=3200".
                    var explanationIndex = line.IndexOf('!');
                    return explanationIndex == -1 ? line : line.Truncate(explanationIndex).Trim();
                }).ToArray();

            // Lazy: only lines containing '=' are handed to ParseLine, and only when the loop
            // below enumerates them.
            var scapParts = lines
                .Where(line => line.Contains('='))
                .Select(ParseLine);

            var arrayMap = new Dictionary<string, ScapArray>();
            var elementMap = new Dictionary<string, ScapElement>();

            foreach (var (name, position, value) in scapParts)
            {
                if (value == null)
                    continue;

                if (position.HasValue)
                {
                    if (!arrayMap.TryGetValue(name, out var scapArray))
                    {
                        scapArray = new ScapArray(name);
                        arrayMap[name] = scapArray;
                    }
                    // A repeated name and position keeps the last value, and positions need not be
                    // contiguous.
                    scapArray.ItemMap[position.Value] = new ScapItem(position.Value, value);
                }
                else
                {
                    // Scalars are keyed by the upper-cased name, so a repeated name keeps the last
                    // value.
                    elementMap[name] = new ScapElement(name, value.As<string>());
                }
            }

            var kvLine = lines
                .SkipWhile(line => !line.StartsWith("MTOW") && !line.StartsWith("MLW"))
                .Take(3)
                .ToArray();
            if (kvLine.Any())
            {
                // Names come from the header line and values from the line two below it. The line
                // in between is skipped, and Zip stops at the shorter list. These entries replace
                // same-named '=' entries; for example, header "MTOW MLW" with values "174200
                // 146300" gives MTOW=174200 and MLW=146300 as text.
                var names = kvLine[0].Split(' ', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
                var values = kvLine[2].Split(' ', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
                foreach (var (name, value) in names.Zip(values))
                    elementMap[name] = new ScapElement(name, value);
            }

            // Only the first &ErrorInfo block is read. Its body lines are numbered from 1 in
            // order, so three lines give items 1, 2 and 3.
            var errorInfoLines = lines
                .SkipWhile(line => !line.StartsWith("&ErrorInfo"))
                .Skip(1)
                .TakeWhile(line => !line.StartsWith('/'))
                .ToList();

            if (errorInfoLines.Any())
            {
                var errorInfo = new ScapArray("ErrorInfo");
                for (var i = 0; i < errorInfoLines.Count; i++)
                    errorInfo.ItemMap[i + 1] = new ScapItem(i + 1, errorInfoLines[i]);
                arrayMap["ErrorInfo"] = errorInfo;
            }

            // All parsed arrays and elements go into one case numbered 1.
            var scapCase = new ScapCase(1)
            {
                ArrayMap = arrayMap,
                ElementMap = elementMap
            };

            return new List<ScapCase> { scapCase };
        }

        /// <summary>
        /// Only the extra text is parsed; the other two byte arrays are not read.
        /// </summary>
        public List<ScapCase> Parse(byte[] scapInTextBytes, byte[] extraScapTextBytes,
            byte[]? errorScapTextBytes = null)
        {
            return Parse(extraScapTextBytes);
        }

        /// <summary>
        /// Splits at the first '='. The name is the text before '(' or '=', trimmed and
        /// upper-cased. A number in parentheses is the position and makes the value a double parsed
        /// with invariant culture; otherwise the value is the text after '=' with double quotes
        /// stripped from both ends. For example, tora(3)=3200.5 gives ("TORA", 3, 3200.5) and
        /// RWYNBR="09L" gives ("RWYNBR", null, "09L").
        /// </summary>
        private ScapParts ParseLine(string line)
        {
            var span = line.AsSpan();
            var eqIndex = span.IndexOf('=');
            var namePositionSpan = span[..eqIndex];
            var parenIndex = namePositionSpan.IndexOf('(');
            var isArray = parenIndex != -1;
            int? position = isArray
                ? int.Parse(namePositionSpan[(parenIndex + 1)..namePositionSpan.IndexOf(')')])
                : null;
            
            var valueSpan = span[(eqIndex + 1)..];
            return new ScapParts(
                namePositionSpan[..(isArray ? parenIndex : namePositionSpan.Length)].Trim().ToString().ToUpper(), 
                position,
                isArray ? double.Parse(valueSpan, CultureInfo.InvariantCulture) : valueSpan.Trim('"').ToString());
        }

        private record ScapParts(string Name, int? Position, object? Value);
    }
}
