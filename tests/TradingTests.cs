using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// The trading buildings (Configs/Buildings): the temple (10 gold every 2 seconds up to the 200 it
/// keeps, a withdrawal of at most 50 in a second), the market (stones for gold in 2 seconds at the
/// deal on, a deal every 10 seconds of waiting in its DealsOrder: bad 150 % of the stones for half
/// the gold, best 75 % for the gold, max all of them for 1.5 times; at most 100 stones) on level 8's sites,
/// level 6's thief and level 15's port (100 gold and the priest to activate in 5 seconds, an offer
/// every 10 seconds, exchanged in 3 seconds with the priest).
/// </summary>
public class TradingTests
{
    const int Frame = 30;

    /// <summary>The market's texts of its deals 0 (bad), 1 (best) and 2 (max).</summary>
    static readonly string[] Deals = { "Deal: a bad one", "Deal: a good one", "Deal: the biggest" };

    /// <summary>Clicks the building on the cell x, y, then each of the buttons.</summary>
    static Building Order(GameRun run, int x, int y, params string[] buttons)
    {
        EngineHost.Click(x * 32 + 16, 768 - (y * 32 + 16));
        run.Frames(2);
        foreach (string button in buttons)
        {
            Assert.True(EngineHost.ClickText(button), button);
            run.Frames(2);
        }
        return BuildingManager.Instance().GetBuildings().Single(b => b.GetPosition() == new Vector3(x * 32 + 16, y * 32 + 16, 0));
    }

    static string Hud(float x)
    {
        return EngineHost.Screen().First(l => l.StartsWith("TextLithosBlack(Clone) (" + x + ", 758) \"")).Split('"')[1];
    }

    /// <summary>The last line of the selected building's text.</summary>
    static string Info()
    {
        string line = EngineHost.Screen().First(l => l.StartsWith("TextLithosBlack(Clone) (123, "));
        return line.Split('"')[1].Split("\\n").Last();
    }

    [Fact]
    public void TheTempleFillsUpToWhatItKeepsAndAWithdrawalTakesAtMostFiftyOfWhatItHolds()
    {
        // Level 8's site A.
        GameRun run = FreshGame.Level(8);
        Order(run, 10, 9, "special_button", "temple_button");
        run.Frames(11 * Frame);
        Building temple = Order(run, 10, 9);
        Assert.Equal("150", Hud(50));
        Assert.True(EngineHost.ClickText("collect_button_disable"));
        run.Frames(4 * Frame);
        Assert.Equal("20", Info());
        Assert.True(EngineHost.ClickText("collect_button"));
        run.Frames(Frame + 1);
        Assert.Equal("170", Hud(50));
        Assert.Equal("0", Info());

        run.Frames(41 * Frame);
        Assert.Equal("200", Info());
        Assert.Equal(1f, temple.GetTempleProgress());
        Assert.True(EngineHost.ClickText("collect_button"));
        run.Frames(Frame + 1);
        Assert.Equal("220", Hud(50));
        Assert.Equal("150", Info());
        Assert.True(run.Printed("GameCenter: reportAchievement TempleWithdrawals_android"));
    }

    [Fact]
    public void TheThiefSentToTheTempleStealsFromWhatItKeeps()
    {
        // Level 6's thief goes out to the sanctuary or the temple, at random.
        GameRun run = FreshGame.Level(6);
        Building temple = Order(run, 15, 14, "special_button", "temple_button");
        int before = 0;
        for (int i = 0; i < 200 * Frame && temple.GetTempleGoldTotal() >= before; i++)
        {
            before = temple.GetTempleGoldTotal();
            run.Frames(1);
        }
        Assert.InRange(before, 110, 200);
        Assert.Equal(before - 100, temple.GetTempleGoldTotal());
        Assert.EndsWith("\n" + (before - 100), temple.InfoText);
    }

    [Fact]
    public void TheMarketSellsStonesForGoldAtItsDealsInTheirOrderWithTheirPercentagesAndCapAndRefusesATradeWithTooFewStones()
    {
        GameRun run = FreshGame.Level(8);
        Order(run, 10, 14, "special_button", "market_button");
        run.Frames(14 * Frame);
        Building market = Order(run, 10, 14);
        Assert.Equal("130", Hud(50));
        MarketBuildingInfo info = (MarketBuildingInfo)market.GetBuildingInfo();
        int[] order = (int[])info.DealsOrder.Clone();
        ResourceManager.Instance().AddResources(0, 400, 0, 0, 0);
        for (int i = 0; i < 3; i++)
        {
            // Trade 3 (80 stones for 160 gold): bad 120 stones, capped at 100, for 80; best 60 for
            // 160; max 80 for 240, the biggest deal, the only one that reports BestMarketDeal.
            int stones = ResourceManager.Instance().GetStone(), gold = ResourceManager.Instance().GetGold();
            Assert.Equal(Deals[order[i]], Info());
            Assert.Equal(i > System.Array.IndexOf(order, 2), run.Printed("BestMarketDeal"));
            Assert.True(EngineHost.ClickText("trade3_button"));
            run.Frames(1);
            Assert.Equal(Building.BuildingState.Collecting, market.GetCurrentState().Type);
            run.Frames(2 * Frame);
            Assert.Equal(stones - new[] { 100, 60, 80 }[order[i]], ResourceManager.Instance().GetStone());
            Assert.Equal(gold + new[] { 80, 160, 240 }[order[i]], ResourceManager.Instance().GetGold());
            for (float bar = 0; market.GetTradeProgress() >= bar; run.Frames(1))
            {
                bar = market.GetTradeProgress();
            }
            Order(run, 10, 14);
        }
        Assert.Equal(3, run.Lines.Count(l => l.Contains("reportAchievement TotalDeals_android")));
        Assert.Equal(Deals[info.DealsOrder[0]], Info());

        // Left with 10 stones, no trade can be paid for.
        ResourceManager.Instance().Spend(0, ResourceManager.Instance().GetStone() - 10, 0, 0);
        run.Frames(1);
        Assert.True(EngineHost.ClickText("trade1_button_disable"));
        run.Frames(2);
        Assert.Equal("10", Hud(177));
        Assert.False(market.DoAction("sell:1"));

        // A shuffle can give each of the six orders of the deals.
        Assert.Equal(6, Enumerable.Range(0, 60).Select(i => { info.ShuffleDeals(); return string.Join(",", info.DealsOrder); }).Distinct().Count());
    }

    /// <summary>The gold or stones named in an offer's text ("N gold", "N stones"), 0 if none.</summary>
    static int Amount(string text, string what)
    {
        Match match = Regex.Match(text, @"(\d+) " + what);
        return match.Success ? int.Parse(match.Groups[1].Value) : 0;
    }

    [Fact]
    public void ThePortActivatedWithItsPriestOffersExchangesAndTheOneTakenExchangesItsResources()
    {
        // Level 15's port, below the sanctuary: its priest walks there and back.
        GameRun run = FreshGame.Level(15);
        Building port = Order(run, 5, 18, "activate_button");
        Assert.Equal("200", Hud(50));
        Assert.Equal(Building.BuildingState.StatePortWaitingForPriest, port.GetCurrentState().Type);
        run.Frames(5 * Frame);
        Assert.Equal(Building.BuildingState.StatePortActivating, port.GetCurrentState().Type);
        run.Frames(5 * Frame);
        Assert.Equal(Building.BuildingState.StatePortWaitingForTrade, port.GetCurrentState().Type);
        Order(run, 5, 18);
        Assert.True(EngineHost.ClickText("exchange_button_disable"));
        run.Frames(10 * Frame);

        // The offers come every 10 seconds; the first one the level's gold and stones can pay, within
        // 30 offers, is taken: "Offer: what it gives for what it takes".
        for (int seconds = 0; seconds < 30 * 10 && !port.CanDoAction("exchange"); seconds++)
        {
            run.Frames(Frame);
        }
        Assert.True(port.CanDoAction("exchange"));
        Order(run, 5, 18);
        string[] offer = Info().Substring("Offer: ".Length).Split(" for ");
        int gold = ResourceManager.Instance().GetGold(), stone = ResourceManager.Instance().GetStone();
        Assert.True(EngineHost.ClickText("exchange_button"));
        Assert.Equal(Building.BuildingState.StatePortWaitingForTradingPriest, port.GetCurrentState().Type);
        Assert.Equal(gold - Amount(offer[1], "gold"), ResourceManager.Instance().GetGold());

        // Cancelled, it gives the price back and the offer stands, taken again once the priest is back.
        run.Frames(2);
        Assert.True(EngineHost.ClickText("cancel_button"));
        run.Frames(2);
        Assert.Equal(gold, ResourceManager.Instance().GetGold());
        Assert.Equal(Building.BuildingState.StatePortTradeAvailable, port.GetCurrentState().Type);
        Assert.True(EngineHost.ClickText("exchange_button_disable"));
        run.Frames(Frame);
        Assert.True(EngineHost.ClickText("exchange_button"));
        run.Frames(5 * Frame);
        Assert.Equal(Building.BuildingState.StatePortWaitingAndTrading, port.GetCurrentState().Type);
        run.Frames(3 * Frame);
        Assert.Equal(gold - Amount(offer[1], "gold") + Amount(offer[0], "gold"), ResourceManager.Instance().GetGold());
        Assert.Equal(stone - Amount(offer[1], "stones") + Amount(offer[0], "stones"), ResourceManager.Instance().GetStone());
        Assert.True(run.Printed("GameCenter: reportAchievement TotalDeals_android"));
        Assert.Equal(Building.BuildingState.StatePortWaitingForTrade, port.GetCurrentState().Type);
    }
}
