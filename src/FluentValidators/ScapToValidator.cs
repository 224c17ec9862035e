/*
 * Validates a takeoff request by copying in every ConfComplexValidator rule.
 */
using FluentValidation;
using IxbeRio.ScapDrarevex.Scap.Takeoff;

namespace IxbeRio.ScapDrarevex.FluentValidators;

public class ScapToValidator : AbstractValidator<ScapTo>
{
    public ScapToValidator()
    {
        Include(new ConfComplexValidator());
    }
}
