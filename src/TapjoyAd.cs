/// <summary>
/// Three ad size options, numbered 0 to 2 in order.
/// </summary>
public enum TapjoyAd {
  Size320x50,
  Size640x100,
  Size768x90
}
