// Stand-in for the Tapjoy plug-in's banner content sizes.
public enum TapjoyAdContentSize
{
    Size_320x50
}
