/*
 * Maps each EnumProvider value to a new instance of its provider class, so every call returns a
 * fresh object. Values outside the six handled cases, such as an integer cast from a forced
 * setting, throw NotSupportedException.
 */
using QuavoLio;
using System;
namespace QuavoLio
{
    public class SmsFactory
    {
        public ISms GetProvider(EnumProvider provider)
        {
            switch (provider)
            {
                case (EnumProvider.Fake):
                    return new FakeSms.FakeSmsProvider();
                case (EnumProvider.Picasso):
                    return new PicassoSms.PicassoSmsProvider();
                case (EnumProvider.Mille):
                    return new MilleRegistrySms.MilleDebugLogger();
                case (EnumProvider.Lazio):
                    return new LazioRegistrySms.LazioDbProvider();
                case (EnumProvider.WebMille):
                    return new WebQuavoLio2.WebMilleLogProvider();
                case (EnumProvider.WebLazio):
                    return new WebLazioSms.WebLazioProvider();
                default:
                    throw new NotSupportedException(StringDecoder.vcTMDBHVZ5gZU0Pe4cM.yOL2mb6Cqk(~-189224287 ^ 189225180));
            }
        }
    }
}
