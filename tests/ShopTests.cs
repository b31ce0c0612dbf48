/*
 * Checks the shop: character browsing and purchase, power-up upgrades, the coin and diamond
 * stores, the offers, and restore. Everything is driven through Game commands and read back from
 * screen text, pop-up state and GameInfo values. Purchases through the billing plug-in fail until
 * Paid sets its AnswerPaidForTest flag, and the plug-in's Requests list records every product id
 * asked for, paid or not. Saved state is read from a new Game on the same data directory after
 * loadData. Texts splits the combined texts report, so rows sharing a text name compare as a list.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace TimeRunner.Tests
{
    public class ShopTests
    {
        static int Coins(Game game)
        {
            // Reads the running game's total coin count from its Info object, as opposed to the
            // coin text shown on screen.
            return (int)game.Info.getTotalCoins();
        }

        /// <summary>Every value of a visible text that several rows share, in screen order.</summary>
        static List<string> Texts(Game game, string name)
        {
            List<string> values = new List<string>();
            // The pattern accepts name= only at the start of the report or after a colon, space or
            // bar with one optional space, so cost is not found inside old_cost. Each value runs
            // to the next bar and is trimmed. Example: " cost=$0.99 | old_cost=$1.99" gives
            // ["$0.99"] for cost.
            foreach (Match m in Regex.Matches(game.Show("texts:"), "(^|[ :|] ?)" + Regex.Escape(name) + "=([^|]*)"))
                values.Add(m.Groups[2].Value.Trim());
            return values;
        }

        static void Paid(Game game)
        {
            // Sets the billing plug-in class's static AnswerPaidForTest, so later purchases are
            // answered as paid. Nothing in this file sets it back.
            game.SetStatic("com.plugin.samsungiap.SamsungIAP", "AnswerPaidForTest", true);
        }

        static string Popup(Game game)
        {
            // The screen line holds both the screen and the pop-up state, e.g. "screen: E_SHOP
            // popup: E_NONE", which is why callers match its start.
            return game.Show("screen:");
        }

        // ------------------------------------------------------------------ characters

        [Fact]
        public void BrowsingShowsEachCharacterWithItsPriceAndStopsAtTheEnds()
        {
            Game game = Game.ToMenu(Game.NewDataDir());
            game.Do("tap shop_Button_Click");
            Assert.StartsWith("screen: E_SHOP", game.Show("screen:"));
            // The shop opens on the first character, already selected.
            Assert.Equal("Dr. Crazy", game.Text("m_charTitle"));
            Assert.Equal("SELECTED", game.Text("m_selectedText"));

            // A right swipe on the first character has nowhere to go, so the title stays the same.
            game.Do("swipe right");
            game.Do("wait 0.5");
            Assert.Equal("Dr. Crazy", game.Text("m_charTitle"));

            // A second swipe while the carousel slides is not taken.
            game.Do("swipe left");
            game.Do("swipe left");
            game.Do("wait 0.5");
            Assert.Equal("Angela Finn", game.Text("m_charTitle"));
            // The second character costs 10000 and, not yet bought, offers Purchase and no UseMe.
            Assert.Equal("10000", game.Text("m_charCost"));
            Assert.Contains(" Purchase", game.Show("buttons:"));
            Assert.DoesNotContain("UseMe", game.Show("buttons:"));

            // A slow swipe, the finger still moving after the slide has ended, pages once.
            game.Do("swipe left 0.5");
            game.Do("wait 0.5");
            Assert.Equal("Sludge Maston", game.Text("m_charTitle"));

            // The first of these swipes reaches Hank. The second, at the end of the list, stays on
            // Hank, whose price is 20000.
            foreach (string name in new[] { "Hank", "Hank" })
            {
                game.Do("swipe left");
                game.Do("wait 0.5");
                Assert.Equal(name, game.Text("m_charTitle"));
            }
            Assert.Equal("20000", game.Text("m_charCost"));
        }

        [Fact]
        public void ACharacterShortOfCoinsIsNotSoldAndYesOpensTheCoinStore()
        {
            Game game = Game.ToMenu(Game.NewDataDir());
            game.Do("tap shop_Button_Click");
            game.Do("swipe left");
            game.Do("wait 0.5");
            // At 500 coins the 10000 character is refused: the not-enough-coins pop-up opens over
            // the shop, and the balance and the purchase flag for index 1 stay unchanged. Yes then
            // leads to the coin store with no pop-up.
            game.Do("tap Purchase");
            Assert.StartsWith("screen: E_SHOP  popup: E_NOTENOUGHCOINS", Popup(game));
            Assert.StartsWith("You Have Insufficient Coins", game.Text("m_PopUpText"));
            Assert.Equal(500, Coins(game));
            Assert.False((bool)game.Info.isCharPurchased(1));

            game.Do("tap OnConfirmationYesClick");
            Assert.StartsWith("screen: E_COINS  popup: E_NONE", Popup(game));
        }

        [Fact]
        public void ABoughtCharacterIsSavedAndOnceUsedRunsInTheLabAndTheNextRun()
        {
            string data = Game.NewDataDir();
            Game game = Game.ToMenu(data, "--cheats");
            // Two cheat taps raise 500 to 10500, enough for the 10000 character, which leaves 500
            // after the purchase.
            game.Do("tap AddCoinTrick");
            game.Do("tap AddCoinTrick");
            Assert.Equal(10500, Coins(game));
            game.Do("tap shop_Button_Click");
            game.Do("swipe left");
            game.Do("wait 0.5");
            game.Do("tap Purchase");
            Assert.StartsWith("screen: E_SHOP  popup: E_CHARACTERPURCHASESUCCESS", Popup(game));
            Assert.Equal(500, Coins(game));
            game.Do("tap OnOKClick");
            Assert.Contains("UseMe", game.Show("buttons:"));
            Assert.DoesNotContain(" Purchase", game.Show("buttons:"));

            // UseMe selects index 1: the lab shows character 1 and hides character 0, and the
            // player animation object's name starts with LadyScientist.
            game.Do("tap UseMe");
            Assert.Equal("SELECTED", game.Text("m_selectedText"));
            dynamic lab = game.Get("LabManager", "instance");
            Assert.True((bool)lab.m_character[1].activeSelf);
            Assert.False((bool)lab.m_character[0].activeSelf);
            Assert.StartsWith("LadyScientist", (string)game.Get("PlayerAnimation", "instance").name);

            // A new launch has the purchase and the choice, and runs with that character.
            dynamic saved = new Game(data).Call("GameInfo", "Instance");
            saved.loadData();
            Assert.True((bool)saved.isCharPurchased(1));
            Assert.Equal(1, (int)saved.getSelectedCharacter());
            Assert.Equal(500, (int)saved.getTotalCoins());

            // The run started on the same data must use the saved character, checked once it has
            // covered more than 50 of distance.
            Game again = Pilot.StartRun(data);
            Assert.True(Pilot.RunUntil(again, (piece, along) => (int)again.Get("DataManager", "instance").getDistance() > 50));
            Assert.StartsWith("LadyScientist", (string)again.Get("PlayerAnimation", "instance").name);
        }

        // ------------------------------------------------------------------ power-up upgrades

        [Fact]
        public void AnUpgradeShortOfCoinsChangesNothing()
        {
            Game game = Game.ToMenu(Game.NewDataDir());
            game.Do("tap shop_Button_Click");
            game.Do("tap OnPowerUpClick");
            Assert.StartsWith("screen: E_POWERUP", game.Show("screen:"));
            // A fresh save shows the magnet at level 0 of 5, with 6 s and a cost of 5000.
            Assert.Equal(new[] { "Level 0/5", "6 s", "5000" },
                new[] { game.Text("m_levelText"), game.Text("m_durationText"), game.Text("m_costText") });

            // With 500 coins the upgrade is refused with the not-enough-coins pop-up, and neither
            // the magnet level nor its 6 s duration changes.
            game.Do("tap UpgradeMagnet");
            Assert.StartsWith("screen: E_POWERUP  popup: E_NOTENOUGHCOINS", Popup(game));
            Assert.Equal(500, Coins(game));
            Assert.Equal(0f, (float)game.Info.getMagnet());
            Assert.Equal(6f, (float)game.Info.getMagnetdur());
        }

        [Fact]
        public void AnUpgradePaysRaisesLevelAndDurationDoublesTheCostAndStopsAtTheTop()
        {
            string data = Game.NewDataDir();
            Game game = Game.ToMenu(data, "--cheats");
            // Four cheat taps give 20500 coins. The magnet upgrade then takes 5000, leaving 15500,
            // and moves the magnet to level 1, 8 s and a doubled cost of 10000.
            for (int i = 0; i < 4; i++)
                game.Do("tap AddCoinTrick");
            game.Do("tap shop_Button_Click");
            game.Do("tap OnPowerUpClick");
            game.Do("tap UpgradeMagnet");
            game.Do("wait 0.1");
            Assert.Equal(15500, Coins(game));
            Assert.Equal(new[] { "Level 1/5", "8 s", "10000" },
                new[] { game.Text("m_levelText"), game.Text("m_durationText"), game.Text("m_costText") });

            // The health pack to its top level: 400 + 800 + 1600 + 3200 + 6400 coins; a sixth
            // tap takes nothing.
            for (int i = 0; i < 6; i++)
                game.Do("tap UpgradeHealthPack");
            game.Do("wait 0.1");
            // After the five paid levels, 3100 coins remain, and the refused sixth tap opens no
            // pop-up.
            Assert.Equal(15500 - 12400, Coins(game));
            Assert.StartsWith("screen: E_POWERUP  popup: E_NONE", Popup(game));
            // Index 5 is the health pack's row, since Texts keeps screen order. At level 5 it
            // shows 35 s and MAX in place of a cost.
            Assert.Equal("Level 5/5", Texts(game, "m_levelText")[5]);
            Assert.Equal("35 s", Texts(game, "m_durationText")[5]);
            Assert.Equal("MAX", Texts(game, "m_costText")[5]);

            // The saved copy keeps the magnet at level 1 with 8 s and cost 10000, the health pack
            // at 5, and the 3100 balance.
            dynamic saved = new Game(data).Call("GameInfo", "Instance");
            saved.loadData();
            Assert.Equal(1f, (float)saved.getMagnet());
            Assert.Equal(8f, (float)saved.getMagnetdur());
            Assert.Equal(10000f, (float)saved.getMagnetCost());
            Assert.Equal(5f, (float)saved.getHealthPack());
            Assert.Equal(3100, (int)saved.getTotalCoins());
        }

        [Fact]
        public void AnUpgradedPowerUpLastsItsNewDurationInTheNextRun()
        {
            string data = Game.NewDataDir();
            Game game = Game.ToMenu(data, "--cheats");
            for (int i = 0; i < 4; i++)
                game.Do("tap AddCoinTrick");
            game.Do("tap shop_Button_Click");
            game.Do("tap OnPowerUpClick");
            // Each timed power-up is upgraded once and reads 8 s. The sixth row, the health pack
            // left unbought here, reads 25 s.
            foreach (string power in new[] { "Magnet", "DoubleCoin", "InvisibleCloak", "CrystalShield", "SpeedingBullet" })
                game.Do("tap Upgrade" + power);
            game.Do("wait 0.1");
            Assert.Equal(new[] { "8 s", "8 s", "8 s", "8 s", "8 s", "25 s" }, Texts(game, "m_durationText"));

            // The next launch's run: into the lane of each power-up met until one is taken.
            Game run = Pilot.StartRun(data, "--seed", "1");
            dynamic powers = run.Get("PowerUpController", "instance");
            // Each step stops as soon as any power-up is active. Until then, it looks at the
            // children of the player's current platform that carry PowerUpsObject and lie ahead of
            // the distance along the piece, and steers toward their lane.
            Assert.True(Pilot.RunUntil(run, (piece, along) =>
            {
                if (powers.getActivePowerUp().ToString() != "E_None")
                    return true;
                dynamic player = Pilot.Player(run);
                dynamic platform = player.platformObject;
                if (platform != null)
                {
                    foreach (dynamic child in platform.transform)
                    {
                        if (child.GetComponent("PowerUpsObject") != null && along < (float)child.localPosition.z)
                        {
                            // Turns a child's local x into a slot on lanes 2 units apart: x -2
                            // gives 0, x 0 gives 1, x 2 gives 2. The player swipes right while its
                            // slot is lower and left while it is higher, one swipe per matching
                            // child per step.
                            int lane = (int)System.Math.Round((float)child.localPosition.x / 2) + 1;
                            int slot = (int)player.getSlot();
                            if (slot != lane)
                                run.Do(slot < lane ? "swipe right" : "swipe left");
                        }
                    }
                }
                return false;
            }, 90));
            // Time is read when a power-up turns active and again when none is active. With the 8
            // s upgrade, the gap must fall between 7.8 and 8.3 s.
            float start = (float)run.Get("UnityEngine.Time", "time");
            Assert.True(Pilot.RunUntil(run, (piece, along) => powers.getActivePowerUp().ToString() == "E_None", 20));
            float lasted = (float)run.Get("UnityEngine.Time", "time") - start;
            Assert.InRange(lasted, 7.8f, 8.3f);
        }

        // ------------------------------------------------------------------ coin and diamond stores

        [Fact]
        public void ACoinPackIsCreditedOnlyWhenTheBillingPlugInAnswersPaid()
        {
            string data = Game.NewDataDir();
            Game game = Game.ToMenu(data);
            game.Do("tap shop_Button_Click");
            game.Do("tap OnCoinFrameClick");
            Assert.StartsWith("screen: E_COINS", game.Show("screen:"));
            // The five packs list their coin amounts and prices in screen order.
            Assert.Equal(new[] { "Coins:5000", "Coins:12000", "Coins:35000", "Coins:80000", "Coins:200000" }, Texts(game, "quantity"));
            Assert.Equal(new[] { "$0.99", "$1.99", "$4.99", "$9.99", "$19.99" }, Texts(game, "cost"));

            // Before Paid is set, the second pack fails: the purchase-failed pop-up opens and
            // coins stay at 500.
            game.Do("tap OnBuy2Click");
            game.Do("wait 0.1");
            Assert.StartsWith("screen: E_COINS  popup: E_PURCHASEFAILED", Popup(game));
            Assert.Equal("Purchased Failed!", game.Text("m_Text"));
            Assert.Equal(500, Coins(game));
            game.Do("tap OnOKClick");
            Assert.StartsWith("screen: E_COINS  popup: E_NONE", Popup(game));

            // Once Paid is set, the same pack adds 12000, taking 500 to 12500 on both the total
            // and the shown text. Requests holds the pack id twice because the failed attempt was
            // recorded too.
            Paid(game);
            game.Do("tap OnBuy2Click");
            game.Do("wait 0.5");
            Assert.StartsWith("screen: E_COINS  popup: E_PURCHASESUCCESS", Popup(game));
            Assert.Equal(12500, Coins(game));
            Assert.Equal("12500", game.Text("m_Coins"));
            Assert.Equal(new[] { "tr_medium_coins_pack", "tr_medium_coins_pack" },
                (List<string>)game.Get("com.plugin.samsungiap.SamsungIAP", "Requests"));
            game.Do("tap OnOKClick");
            Assert.StartsWith("screen: E_COINS  popup: E_NONE", Popup(game));

            // A new Game on the same data reads 12500, so the credit was saved and not only shown.
            dynamic saved = new Game(data).Call("GameInfo", "Instance");
            saved.loadData();
            Assert.Equal(12500, (int)saved.getTotalCoins());
        }

        [Fact]
        public void ADiamondPackBoughtAfterADeathLeadsBackToTheRevival()
        {
            Game game = Pilot.StartRun();
            // Diamonds are set to 0 so the revival cannot be paid. A diamond tap there opens the
            // insufficient pop-up, and Yes leads to the diamond store, which then offers
            // BackToRevival.
            game.Info.setDiamond(0);
            Assert.True(game.WaitFor(() => game.Show("screen:").StartsWith("screen: E_REVIVAL"), 60));
            game.Do("tap diamondClick");
            Assert.StartsWith("screen: E_REVIVAL  popup: E_INSUFFICIENTDIAMONDS", Popup(game));
            game.Do("tap OnConfirmationYesClick");
            Assert.StartsWith("screen: E_DIAMONDS", game.Show("screen:"));
            Assert.Contains("BackToRevival", game.Show("buttons:"));

            // The first pack, once paid, brings diamonds from 0 to 20. Closing the success pop-up
            // returns to the revival screen with 20 shown in the top frame.
            Paid(game);
            game.Do("tap OnBuy1Click");
            game.Do("wait 0.1");
            Assert.Equal(20, (int)game.Info.getDiamond());
            game.Do("tap OnOKClick");
            Assert.StartsWith("screen: E_REVIVAL  popup: E_NONE", Popup(game));
            Assert.Equal("20", game.Text("m_topframeDiamondtext"));
        }

        [Fact]
        public void TheShopHeaderMovesBetweenTheStoresAndBackToTheMenu()
        {
            Game game = Game.ToMenu(Game.NewDataDir());
            game.Do("tap shop_Button_Click");
            // Each step taps a header button and waits up to 10 s for the named screen. The tap
            // name is passed as the assertion message, so a failure shows which step broke.
            string[][] steps =
            {
                new[] { "OnCoinFrameClick", "E_COINS" }, new[] { "OnDiamondFrameClick", "E_DIAMONDS" },
                new[] { "OnPowerUpClick", "E_POWERUP" }, new[] { "OnDiamondFrameClick", "E_DIAMONDS" },
                new[] { "characterSelectionClick", "E_SHOP" }, new[] { "OnMainMenuClick", "E_MAINMENU" },
            };
            foreach (string[] step in steps)
            {
                game.Do("tap " + step[0]);
                Assert.True(game.WaitFor(() => game.Show("screen:").StartsWith("screen: " + step[1]), 10), step[0]);
            }
        }

        // ------------------------------------------------------------------ offers, restore

        [Fact]
        public void ADiscountIsAnnouncedAndItsPacksShowOldAndNewPricesAndSellAtTheOfferItem()
        {
            // --coin-offer 20 opens a discount pop-up at start. After it is declined, the first
            // pack keeps a plain price and the other four show the old price, the new price and
            // 20%; for example 1.99 × 0.8 = 1.592, shown as $1.59.
            Game game = Game.ToMenu(Game.NewDataDir(), "--coin-offer", "20");
            Assert.True(game.WaitFor(() => Popup(game).Contains("popup: E_DISCOUNT_OFFER"), 2));
            game.Do("tap DiscountOfferDenyClick");
            game.Do("tap shop_Button_Click");
            game.Do("tap OnCoinFrameClick");
            Assert.Equal(new[] { "$0.99" }, Texts(game, "cost"));
            Assert.Equal(new[] { "$1.99", "$4.99", "$9.99", "$19.99" }, Texts(game, "old_cost"));
            Assert.Equal(new[] { "$1.59", "$3.99", "$7.99", "$15.99" }, Texts(game, "new_cost"));
            Assert.Equal(new[] { "20%", "20%", "20%", "20%" }, Texts(game, "amount"));

            // Buying the third pack asks the plug-in for the product id with the _20 suffix, and
            // still credits 35000, taking 500 to 35500.
            Paid(game);
            game.Do("tap OnBuy3Click");
            game.Do("wait 0.1");
            Assert.Equal("tr_large_coins_pack_20", ((List<string>)game.Get("com.plugin.samsungiap.SamsungIAP", "Requests"))[0]);
            Assert.Equal(35500, Coins(game));
        }

        [Fact]
        public void ASpecialOfferShowsItsPriceAndTimeLeftAndIsSoldThroughTheBillingPlugIn()
        {
            // The offer argument gives product id, kind, amount, price and a time in seconds. Here
            // that is 250 diamonds for $3.99, and 3700 s is 01:01:40, so the timer pattern allows
            // 01:01:30 to 01:01:49 for time already elapsed.
            Game game = Game.ToMenu(Game.NewDataDir(), "--special-offer", "tr_special_diamonds,Diamonds,250,3.99,3700");
            Assert.True(game.WaitFor(() => Popup(game).Contains("popup: E_SPECIAL_OFFER"), 2));
            Assert.Equal("$3.99", game.Text("m_TextMeshCost"));
            Assert.Equal("250", game.Text("m_TextMeshQuantity"));
            Assert.Matches("^Ends In : 01:01:[34][0-9]$", game.Text("m_TextMeshTimer"));

            // Turned down, it waits on the menu's timer, which opens it again.
            game.Do("tap SpecialOfferDenyClick");
            game.Do("wait 1");
            Assert.StartsWith("screen: E_MAINMENU  popup: E_NONE", Popup(game));
            game.Do("tap MenuTimerClick");
            Assert.StartsWith("screen: E_MAINMENU  popup: E_SPECIAL_OFFER", Popup(game));

            // Its store, then back to the menu: the timer is there again.
            game.Do("tap CheckShopForOffer");
            Assert.StartsWith("screen: E_DIAMONDS", Popup(game));
            game.Do("tap OnMainMenuClick");
            Assert.True(game.WaitFor(() => Popup(game).StartsWith("screen: E_MAINMENU  popup: E_NONE"), 10));
            game.Do("wait 1");
            game.Do("tap MenuTimerClick");
            // The first attempt, before Paid, fails and leaves diamonds at 110. After Paid, the
            // same path adds 250 for 360, and Requests index 1 is the offer id because index 0 is
            // the failed attempt.
            game.Do("tap SpecialOfferClick");
            game.Do("wait 0.1");
            Assert.StartsWith("screen: E_MAINMENU  popup: E_PURCHASEFAILED", Popup(game));
            Assert.Equal(110, (int)game.Info.getDiamond());
            game.Do("tap OnOKClick");
            Paid(game);
            game.Do("tap MenuTimerClick");
            game.Do("tap SpecialOfferClick");
            game.Do("wait 0.1");
            Assert.StartsWith("screen: E_MAINMENU  popup: E_PURCHASESUCCESS", Popup(game));
            Assert.Equal(360, (int)game.Info.getDiamond());
            Assert.Equal("tr_special_diamonds", ((List<string>)game.Get("com.plugin.samsungiap.SamsungIAP", "Requests"))[1]);
        }

        [Fact]
        public void ASpecialOfferClosesWhenItsTimeRunsOut()
        {
            // A 3 s offer opens at start. 3.5 s later its pop-up is closed, the manager's
            // m_OfferActive is false, and no menu timer button remains.
            Game game = Game.ToMenu(Game.NewDataDir(), "--special-offer", "tr_special_coins,Coins,50000,2.99,3");
            Assert.True(game.WaitFor(() => Popup(game).Contains("popup: E_SPECIAL_OFFER"), 2));
            game.Do("wait 3.5");
            Assert.StartsWith("screen: E_MAINMENU  popup: E_NONE", Popup(game));
            Assert.False((bool)game.Get("SpecialOfferManager", "_instance").m_OfferActive);
            Assert.DoesNotContain("MenuTimerClick", game.Show("buttons:"));
        }

        [Fact]
        public void RestoreIsComingSoon()
        {
            Game game = Game.ToMenu(Game.NewDataDir());
            game.Do("tap OnSettingclick");
            // Restore from settings only opens a coming-soon pop-up over the settings screen.
            game.Do("tap OnRestoreClick");
            Assert.StartsWith("screen: E_SETTINGS  popup: E_COMINGSOON", Popup(game));
            Assert.Equal("Coming Soon", game.Text("m_Text"));
        }
    }
}
