/*
 * Checks the anti-icing setting of a ScapTo against the outside temperature, but only when the
 * surface contamination condition is Wet. The reading in Xmet.Temperature is compared with
 * thresholds picked by the unit in Unit.Temperature. Each of three temperature bands demands one
 * AntiIcing value, and a mismatch adds a failure carrying that band's message.
 */
using FluentValidation;
using IxbeRio.ScapCommon.Scap;
using IxbeRio.ScapDrarevex.Scap;
using IxbeRio.ScapDrarevex.Scap.Takeoff;

namespace IxbeRio.ScapDrarevex.FluentValidators;

public class ConfComplexValidator : AbstractValidator<ScapTo>
{
    public ConfComplexValidator()
    {
        // With any other contamination condition, or a unit that is neither Celsius nor
        // Fahrenheit, no rule here runs and any anti-icing value passes.
        When(x => x.Popt.SurfaceContaminationCondition == SurfaceContaminationCondition.Wet, () =>
        {
            // [湿 && >=11] -> 防冰 = 关
            // [湿 && <=5] -> 防冰 = 开
            // [湿 && >5 && <11] -> 防冰 = 仅引擎防冰开

            When(x => x.Unit.Temperature == TemperatureUnit.CelSius, () =>
            {
                // The three Celsius bands meet at 5 and 11 without gap or overlap, so one rule
                // applies; a reading of 8 falls only in the middle band and requires PartialOn.
                RuleFor(x => x.Conf.AntiIcing)
                    .Equal(AntiIcing.Off)
                    .When(x => x.Xmet.Temperature >= 11)
                    .WithMessage("当道面污染状态为湿 & 外界温度大于等于11℃时, 防冰设置应为[关]");

                RuleFor(x => x.Conf.AntiIcing)
                    .Equal(AntiIcing.PartialOn)
                    .When(x =>
                    {
                        var temp = x.Xmet.Temperature;
                        return temp > 5 && temp < 11;
                    })
                    .WithMessage("当道面污染状态为湿 & 外界温度大于5℃并且小于11℃时, 防冰设置应为[仅引擎防冰开]");

                RuleFor(x => x.Conf.AntiIcing)
                    .Equal(AntiIcing.On)
                    .When(x => x.Xmet.Temperature <= 5)
                    .WithMessage("当道面污染状态为湿 & 外界温度小于等于5℃时, 防冰设置应为[开]");
            });

            When(x => x.Unit.Temperature == TemperatureUnit.Fahrenheit, () =>
            {
                // The Fahrenheit thresholds are the Celsius ones converted: 11℃ is 51.8℉ and 5℃ is
                // 41℉. A reading of 45℉ therefore requires PartialOn, just as 7.2℃ would.
                RuleFor(x => x.Conf.AntiIcing)
                    .Equal(AntiIcing.Off)
                    .When(x => x.Xmet.Temperature >= 51.8)
                    .WithMessage("当道面污染状态为湿 & 外界温度大于等于51.8℉时, 防冰设置应为[关]");

                RuleFor(x => x.Conf.AntiIcing)
                    .Equal(AntiIcing.PartialOn)
                    .When(x =>
                    {
                        var temp = x.Xmet.Temperature;
                        return temp > 41 && temp < 51.8;
                    })
                    .WithMessage("当道面污染状态为湿 & 外界温度大于41℉并且小于51.8℉时, 防冰设置应为[仅引擎防冰开]");

                RuleFor(x => x.Conf.AntiIcing)
                    .Equal(AntiIcing.On)
                    .When(x => x.Xmet.Temperature <= 41)
                    .WithMessage("当道面污染状态为湿 & 外界温度小于等于41℉时, 防冰设置应为[开]");
            });
        });
    }
}
