// Stand-in for uWebKit: the web view type that the delegates name; no browser is embedded.
public class UWKWebView
{
}
