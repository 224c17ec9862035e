/*
 * Applies the same wet-surface anti-icing check as the ScapTo validator, here to a ScapLdg,
 * reading Poptl, Unitl, Xmetl and Confl instead. It runs only when Poptl reports a Wet surface,
 * then picks Celsius or Fahrenheit thresholds from Unitl.Temperature. It splits Xmetl.Temperature
 * into three bands, each requiring one AntiIcing value on Confl, and reports the band's message
 * when the value differs.
 */
using FluentValidation;
using IxbeRio.ScapCommon.Scap;
using IxbeRio.ScapDrarevex.Scap;
using IxbeRio.ScapDrarevex.Scap.Landing;

namespace IxbeRio.ScapDrarevex.FluentValidators;

public class ConflComplexValidator : AbstractValidator<ScapLdg>
{
    public ConflComplexValidator()
    {
        // Any condition other than Wet skips every rule below, so the anti-icing setting is left
        // unchecked.
        When(x => x.Poptl.SurfaceContaminationCondition == SurfaceContaminationCondition.Wet, () =>
        {
            // [湿 && >=11] -> 防冰 = 关
            // [湿 && <=5] -> 防冰 = 开
            // [湿 && >5 && <11] -> 防冰 = 仅引擎防冰开

            When(x => x.Unitl.Temperature == TemperatureUnit.CelSius, () =>
            {
                // Bands are >= 11, above 5 and below 11, and <= 5. For example, 11 exactly
                // requires Off, while 10.9 requires PartialOn.
                RuleFor(x => x.Confl.AntiIcing)
                    .Equal(AntiIcing.Off)
                    .When(x => x.Xmetl.Temperature >= 11)
                    .WithMessage("当道面污染状态为湿 & 外界温度大于等于11℃时, 防冰设置应为[关]");

                RuleFor(x => x.Confl.AntiIcing)
                    .Equal(AntiIcing.PartialOn)
                    .When(x =>
                    {
                        var temp = x.Xmetl.Temperature;
                        return temp > 5 && temp < 11;
                    })
                    .WithMessage("当道面污染状态为湿 & 外界温度大于5℃并且小于11℃时, 防冰设置应为[仅引擎防冰开]");

                RuleFor(x => x.Confl.AntiIcing)
                    .Equal(AntiIcing.On)
                    .When(x => x.Xmetl.Temperature <= 5)
                    .WithMessage("当道面污染状态为湿 & 外界温度小于等于5℃时, 防冰设置应为[开]");
            });

            // 51.8℉ and 41℉ equal 11℃ and 5℃. With a unit other than these two, no band is tested
            // at all.
            When(x => x.Unitl.Temperature == TemperatureUnit.Fahrenheit, () =>
            {
                RuleFor(x => x.Confl.AntiIcing)
                    .Equal(AntiIcing.Off)
                    .When(x => x.Xmetl.Temperature >= 51.8)
                    .WithMessage("当道面污染状态为湿 & 外界温度大于等于51.8℉时, 防冰设置应为[关]");

                RuleFor(x => x.Confl.AntiIcing)
                    .Equal(AntiIcing.PartialOn)
                    .When(x =>
                    {
                        var temp = x.Xmetl.Temperature;
                        return temp > 41 && temp < 51.8;
                    })
                    .WithMessage("当道面污染状态为湿 & 外界温度大于41℉并且小于51.8℉时, 防冰设置应为[仅引擎防冰开]");

                RuleFor(x => x.Confl.AntiIcing)
                    .Equal(AntiIcing.On)
                    .When(x => x.Xmetl.Temperature <= 41)
                    .WithMessage("当道面污染状态为湿 & 外界温度小于等于41℉时, 防冰设置应为[开]");
            });
        });
    }
}
