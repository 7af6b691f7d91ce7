/// <summary>
/// Resources a character carries between the resources and a building: charged (taken from where
/// they come from) when made, delivered once by Apply. A destroyed payload is dropped: it counts
/// as delivered and Apply does nothing.
/// </summary>
public class Payload
{
    [SimpleAttribute]
    private bool mCharged;
    [SimpleAttribute]
    private bool mDelivered;

    public bool IsCharged
    {
        get { return mCharged; }
        protected set { mCharged = value; }
    }

    public bool IsDelivered
    {
        get { return mDelivered; }
    }

    public void Destroy()
    {
        mDelivered = true;
    }

    public void Apply()
    {
        if (!mDelivered)
        {
            mDelivered = true;
            Deliver();
        }
    }

    /// <summary>
    /// What delivering the payload adds where it goes.
    /// </summary>
    protected virtual void Deliver()
    {
    }
}
