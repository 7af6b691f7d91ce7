// Stand-in for the cross-promotion channel's custom parameters: the channel is not enabled.
public static class BCCustomParams
{
    public static readonly bool BlooBuzzChannelEnabled = false;
}
