using FluentValidation;
using IxbeRio.ScapDrarevex.Scap.Landing;

namespace IxbeRio.ScapDrarevex.FluentValidators;

/// <summary>
/// Top-level landing validator.
/// </summary>
public class ScapLdgValidator : AbstractValidator<ScapLdg>
{
    public ScapLdgValidator()
    {
        // NotNull runs first, so a null Confl fails here.
        RuleFor(x => x.Confl).NotNull().SetValidator(new ConflValidator());
        Include(new ConflComplexValidator());
    }
}
