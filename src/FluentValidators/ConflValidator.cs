/*
 * Checks a landing aircraft configuration: the landing configuration decides which approach
 * configuration and anti-icing values are allowed. A landing configuration other than Flap or
 * Clean, such as the NA value used in the seed, triggers none of these rules.
 */
using FluentValidation;
using IxbeRio.ScapDrarevex.Scap;
using IxbeRio.ScapDrarevex.Scap.Landing;

namespace IxbeRio.ScapDrarevex.FluentValidators;

public class ConflValidator : AbstractValidator<ScapLdgAircraftConfiguration>
{
    public ConflValidator()
    {
        #region ApproachConfiguration

        // With landing Flap, approach must be Flap2; with Clean, it must be Flap1.
        RuleFor(x => x.ApproachConfiguration).Equal(ApproachConfiguration.Flap2)
            .When(x => x.LandingConfiguration == LandingConfiguration.Flap);

        RuleFor(x => x.ApproachConfiguration).Equal(ApproachConfiguration.Flap1)
            .When(x => x.LandingConfiguration == LandingConfiguration.Clean);
        #endregion ApproachConfiguration

        #region AntiIcing

        // With Flap, only Off passes; with Clean, every value but On passes. For example, Clean
        // with SmallHorn passes, while Flap with SmallHorn fails.
        RuleFor(x => x.AntiIcing).Equal(AntiIcing.Off)
            .When(x => x.LandingConfiguration == LandingConfiguration.Flap);

        RuleFor(x => x.AntiIcing).NotEqual(AntiIcing.On)
            .When(x => x.LandingConfiguration == LandingConfiguration.Clean);
        #endregion AntiIcing
    }
}
