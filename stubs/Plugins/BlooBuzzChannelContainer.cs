// Stand-in for the cross-promotion channel's container: keeps whether it is enabled; nothing is shown.
public static class BlooBuzzChannelContainer
{
    public static bool Enabled;
}
