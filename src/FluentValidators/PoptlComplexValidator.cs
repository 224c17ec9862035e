/*
 * Limits the landing approach climb speed value according to the anti-icing setting of the landing
 * configuration.
 */
using FluentValidation;
using IxbeRio.ScapDrarevex.Scap;
using IxbeRio.ScapDrarevex.Scap.Landing;

namespace IxbeRio.ScapDrarevex.FluentValidators;

public class PoptlComplexValidator : AbstractValidator<ScapLdg>
{
    public PoptlComplexValidator()
    {
        // Each When applies only to the range check just before it. A value such as 1.5 therefore
        // fails under Off or SmallHorn and is not checked under any other anti-icing value.
        RuleFor(x => x.Poptl.ApproachClimbSpeedValue)
            .InclusiveBetween(1.23, 1.4)
            .When(x => x.Confl.AntiIcing == AntiIcing.Off, ApplyConditionTo.CurrentValidator)
            .InclusiveBetween(1.23, 1.4)
            .When(x => x.Confl.AntiIcing == AntiIcing.SmallHorn, ApplyConditionTo.CurrentValidator);
    }
}
