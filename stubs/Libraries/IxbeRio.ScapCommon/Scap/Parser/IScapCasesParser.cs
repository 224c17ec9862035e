// Stands in for the maker's IxbeRio.ScapCommon library (parser of the calculator's output text).
using IxbeRio.ScapCommon.Scap.ScapInterface;

namespace IxbeRio.ScapCommon.Scap.Parser;

/// <summary>Turns the bytes the calculator wrote into cases.</summary>
public interface IScapCasesParser
{
    List<ScapCase> Parse(byte[] scapTextBytes);
}

/// <summary>The parser of the module <typeparamref name="TModule"/>.</summary>
public interface IScapCasesParser<TModule> : IScapCasesParser
{
}
