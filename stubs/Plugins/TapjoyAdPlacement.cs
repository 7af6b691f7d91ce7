// Stand-in for the Tapjoy plug-in's banner placements.
public enum TapjoyAdPlacement
{
    Right
}
