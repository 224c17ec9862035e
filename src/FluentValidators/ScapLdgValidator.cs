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
        RuleFor(x => x.Poptl).NotNull();
        // The included rules read both, so they run only when neither is missing.
        When(x => x.Confl != null && x.Poptl != null, () => Include(new ConflComplexValidator()));
    }
}
