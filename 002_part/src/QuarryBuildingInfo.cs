/// <summary>
/// A quarry's stone extraction at its three levels, on foot, by camel and by elephant.
/// </summary>
public class QuarryBuildingInfo : BuildingInfo
{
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
}
