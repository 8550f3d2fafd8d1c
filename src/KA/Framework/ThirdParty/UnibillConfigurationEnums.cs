/*
 * Two serializable enums naming product platforms and environments, each numbered from zero, with
 * UNKNOWN not first.
 */
using System;

namespace KA.Framework.ThirdParty
{
    [System.SerializableAttribute]
    public enum ProductPlatform {
        ANDROID_AMAZON, 
        ANDROID_GOOGLE, 
        IOS,
        WEB,
        FACEBOOK,
        STANDALONE,
        WP8,
        UNKNOWN
    }

    [System.SerializableAttribute]
    public enum Environment { 
        DEV, 
        QA,
        SODSTAGING,
        STAGING,
        LIVE, 
        UNKNOWN,
        ALL 
    }
}
