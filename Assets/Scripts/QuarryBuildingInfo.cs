/// <summary>
/// A quarry's stone extraction at its three levels, on foot, by camel and by elephant.
/// </summary>
public class QuarryBuildingInfo : BuildingInfo
{
    /// <summary>
    /// The fields form three groups of twelve: on foot, by camel and by elephant. Each group holds
    /// seconds, gold, stones and workers for levels 1 to 3, and GetTrade reads them only by their
    /// position in its arrays.
    /// </summary>
    public float Trade_1_TimeInSecond;
    public float Trade_2_TimeInSecond;
    public float Trade_3_TimeInSecond;
    public int Trade_1_GoldCost;
    public int Trade_2_GoldCost;
    public int Trade_3_GoldCost;
    public int Trade_1_Stone;
    public int Trade_2_Stone;
    public int Trade_3_Stone;
    public int Trade_1_Required_Worker;
    public int Trade_2_Required_Worker;
    public int Trade_3_Required_Worker;
    /// <summary>
    /// GetTrade finds the camel group at array positions 3 to 5.
    /// </summary>
    public float Trade_1_Camel_TimeInSecond;
    public float Trade_2_Camel_TimeInSecond;
    public float Trade_3_Camel_TimeInSecond;
    public int Trade_1_Camel_GoldCost;
    public int Trade_2_Camel_GoldCost;
    public int Trade_3_Camel_GoldCost;
    public int Trade_1_Camel_Stone;
    public int Trade_2_Camel_Stone;
    public int Trade_3_Camel_Stone;
    public int Trade_1_Camel_Required_Worker;
    public int Trade_2_Camel_Required_Worker;
    public int Trade_3_Camel_Required_Worker;
    /// <summary>
    /// GetTrade finds the elephant group at array positions 6 to 8.
    /// </summary>
    public float Trade_1_Elephant_TimeInSecond;
    public float Trade_2_Elephant_TimeInSecond;
    public float Trade_3_Elephant_TimeInSecond;
    public int Trade_1_Elephant_GoldCost;
    public int Trade_2_Elephant_GoldCost;
    public int Trade_3_Elephant_GoldCost;
    public int Trade_1_Elephant_Stone;
    public int Trade_2_Elephant_Stone;
    public int Trade_3_Elephant_Stone;
    public int Trade_1_Elephant_Required_Worker;
    public int Trade_2_Elephant_Required_Worker;
    public int Trade_3_Elephant_Required_Worker;

    /// <summary>
    /// The trade of that level (1 to 3) as the workers go (on foot, by camel, by elephant): its
    /// gold cost, the stones it yields, the workers it takes and its seconds.
    /// </summary>
    public void GetTrade(int level, CharacterType mount, out int gold, out int stone, out int workers, out float time)
    {
        // The row of each mount is three entries wide. A mount whose value casts to 1 at level 2
        // gives i = 1 * 3 + 2 - 1 = 4, which is Trade_2_Camel. This holds only if the mount values
        // cast to 0, 1 and 2 in the arrays' order. A level outside 1 to 3 reads another mount's
        // entry, or throws once i falls below 0 or above 8.
        int i = (int)mount * 3 + level - 1;
        // Every array lists the foot levels 1 to 3, then camel, then elephant. The four arrays
        // must keep the same order so that one index selects the same trade in each.
        gold = new[] { Trade_1_GoldCost, Trade_2_GoldCost, Trade_3_GoldCost, Trade_1_Camel_GoldCost, Trade_2_Camel_GoldCost, Trade_3_Camel_GoldCost, Trade_1_Elephant_GoldCost, Trade_2_Elephant_GoldCost, Trade_3_Elephant_GoldCost }[i];
        stone = new[] { Trade_1_Stone, Trade_2_Stone, Trade_3_Stone, Trade_1_Camel_Stone, Trade_2_Camel_Stone, Trade_3_Camel_Stone, Trade_1_Elephant_Stone, Trade_2_Elephant_Stone, Trade_3_Elephant_Stone }[i];
        workers = new[] { Trade_1_Required_Worker, Trade_2_Required_Worker, Trade_3_Required_Worker, Trade_1_Camel_Required_Worker, Trade_2_Camel_Required_Worker, Trade_3_Camel_Required_Worker, Trade_1_Elephant_Required_Worker, Trade_2_Elephant_Required_Worker, Trade_3_Elephant_Required_Worker }[i];
        time = new[] { Trade_1_TimeInSecond, Trade_2_TimeInSecond, Trade_3_TimeInSecond, Trade_1_Camel_TimeInSecond, Trade_2_Camel_TimeInSecond, Trade_3_Camel_TimeInSecond, Trade_1_Elephant_TimeInSecond, Trade_2_Elephant_TimeInSecond, Trade_3_Elephant_TimeInSecond }[i];
    }
}
