/*
 * Builds and caches case-insensitive compiled regexes for reading calculation output. They cover
 * indexed array entries such as NAME(3) = -1.5, quoted string elements such as NAME = "text", and
 * the MTOW or MLW result block. Patterns are cached per array name in concurrent dictionaries, so
 * in the common case each name is compiled once.
 */
using System.Collections.Concurrent;
using System.Text.RegularExpressions;

namespace IxbeRio.ScapDrarevex.Scap.Parsers;

public static class ScapRegexPatterns
{
    private static readonly ConcurrentDictionary<string, Regex> ArrayNamePositionPatterns = new();

    public static Regex GetArrayNamePositionPattern(string arrayName)
    {
        // Two threads may both miss and build a regex. TryAdd keeps the first, and each caller
        // uses its own equivalent instance.
        if (!ArrayNamePositionPatterns.TryGetValue(arrayName, out Regex? value))
        {
            // No whitespace is allowed between the index and the closing parenthesis. For CONFL(
            // 3) = -1.5, position is 3 and value is -1.5. The value accepts only digits and dots,
            // so an exponent is not captured.
            value = new Regex(arrayName +
                              @"\(\s*(?<position>\d+)\)\s*\=\s*(?<value>\-?[\d\.]+)",
                RegexOptions.Compiled | RegexOptions.IgnoreCase);
            ArrayNamePositionPatterns.TryAdd(arrayName, value);
        }

        return value;
    }


    private static readonly ConcurrentDictionary<string, Regex> StringPatterns = new();


    public static Regex GetStringPattern(string arrayName)
    {
        if (!StringPatterns.TryGetValue(arrayName, out Regex? value))
        {
            // The greedy .* runs to the last quote on the line, so a value with inner quotes keeps
            // them.
            value = new Regex($@"(?<elementName>{arrayName})\s*\=\s*?""(?<value>.*)""", RegexOptions.Compiled |
                                                                                         RegexOptions.IgnoreCase);
            StringPatterns.TryAdd(arrayName, value);
        }

        return value;
    }

    /// <summary>
    /// Matches MTOW or MLW followed, later on the line, by a parenthesised part.
    /// </summary>
    public static readonly Regex ResultBlockPattern =
        new(@"(MTOW|MLW).*\s*\(.*\)", RegexOptions.Compiled | RegexOptions.IgnoreCase);
}
