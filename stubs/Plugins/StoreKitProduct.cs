// Stand-in for Prime31 StoreKit's product description.
public class StoreKitProduct
{
    public string productIdentifier;
}
