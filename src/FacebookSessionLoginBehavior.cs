/// <summary>
/// Three session login behaviors, numbered 0 to 2, with SSO_ONLY as default.
/// </summary>
public enum FacebookSessionLoginBehavior
{
    SSO_ONLY,
    SSO_WITH_FALLBACK,
    SUPPRESS_SSO,
}
