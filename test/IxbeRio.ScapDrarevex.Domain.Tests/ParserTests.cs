using System.Globalization;
using System.Text;
using IxbeRio.ScapCommon.Scap.Parser;
using Xunit;

namespace IxbeRio.ScapDrarevex.Scap;

/// <summary>
/// The branches of DrarevexScapCasesParser, which reads the calculator's output for jobs 13-14.
/// </summary>
public class ParserTests : ScapDrarevexTestBase
{
    private const string Output = """
        ! header comment
        ! CLIMIT(3)=9
        APTIDT="zbaa" ! airport
        rwynbr ="18L"
        V1CAS=99
        climit(1)=1
        CLIMIT(2)=5 ! first
        CLIMIT(2)=7.5

        MTOW V1CAS VRCAS
        KG KT KT
        45600 127.0 131.0
        &ErrorInfo
        FIRST MESSAGE ! note
        SECOND MESSAGE
        /
        TRAILING
        """;

    [Fact]
    public void Parser_reads_items_elements_table_and_error_block()
    {
        var parser = Get<IScapCasesParser<ScapDrarevexDomainModule>>();

        var scapCase = Assert.Single(parser.Parse(Encoding.UTF8.GetBytes(Output)));

        // Array items: upper-cased names, last wins, a commented-out item is not read.
        var climit = scapCase.ArrayMap["CLIMIT"].ItemMap;
        Assert.Equal(new[] { 1, 2 }, climit.Keys.Order());
        Assert.Equal(1.0, climit[1].Value);
        Assert.Equal(7.5, climit[2].Value);

        // Elements: quotes trimmed, names upper-cased, the table overrides V1CAS=99, the units line is skipped.
        var elements = scapCase.ElementMap.ToDictionary(pair => pair.Key, pair => pair.Value.Value);
        Assert.Equal(new Dictionary<string, string>
        {
            ["APTIDT"] = "zbaa", ["RWYNBR"] = "18L", ["MTOW"] = "45600", ["V1CAS"] = "127.0", ["VRCAS"] = "131.0"
        }, elements);

        // Error block: lines after &ErrorInfo up to '/', comments cut, numbered from 1.
        var errors = scapCase.ArrayMap["ErrorInfo"].ItemMap;
        Assert.Equal(new[] { 1, 2 }, errors.Keys.Order());
        Assert.Equal(new object[] { "FIRST MESSAGE", "SECOND MESSAGE" }, new[] { errors[1].Value, errors[2].Value });

        // Without a table or an error block only the assignments are read.
        var plain = Assert.Single(parser.Parse(Encoding.UTF8.GetBytes("RWYNBR=\"09\"\nCLIMIL(1)=2\n")));
        Assert.Equal("09", plain.ElementMap["RWYNBR"].Value);
        Assert.Equal(new[] { "CLIMIL" }, plain.ArrayMap.Keys);

        // Array values keep the decimal point under a culture that writes a comma.
        var culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            Assert.Equal(7.5, Assert.Single(parser.Parse(Encoding.UTF8.GetBytes("CLIMIT(2)=7.5\n"))).ArrayMap["CLIMIT"].ItemMap[2].Value);
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
    }
}
