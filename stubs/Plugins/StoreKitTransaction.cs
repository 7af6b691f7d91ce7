// Stand-in for Prime31 StoreKit's saved transaction.
public class StoreKitTransaction
{
    public string productIdentifier;
}
