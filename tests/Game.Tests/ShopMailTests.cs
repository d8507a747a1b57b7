// Mailbox, recharge prompt and shop, gift packs and billing: from the main menu play/ builds,
// then clicks and frames. A purchase stays unpaid until the test itself calls an SDK success callback.
using System;
using System.IO;
using IOPath = System.IO.Path;
using Play;
using UnityEngine;
using Xunit;
using static World;

/// <summary>
/// Mail, prompt and shop tests go through the menu's buttons. Gift and shop products are granted
/// only when a test sends the SDK's PayOK message or calls BillListener itself.
/// </summary>
public class ShopMailTests
{
    /// <summary>
    /// Reads the text of the "title" child label under a mail entry in the list.
    /// </summary>
    static string Title(string mail) { return Scenes.Find(mail).transform.FindChild("title").GetComponent<UILabel>().text; }

    [Fact]
    public void AddedMailIsUnreadReadingClearsItAndTheMailboxIsKeptInItsFile()
    {
        MainMenu();
        Program.Command("mail", "Welcome", "Base");   // before the mail page has been opened
        // One unread mail is enough to show the newMail marker on the menu, even before the mail
        // page has been opened.
        Assert.True(Shown("newMail"));
        Click("mailBtn");
        Program.Command("mail", "Supplies", "HQ");
        // The first number is the unread count and the second is the total: it drops to 1/2 and
        // then 0/2 as mails are read.
        Assert.Equal("2/2", Text("emailNum"));
        Assert.False(Shown("emailIsNull"));
        Assert.True(Shown("newMail"));
        // The mail added last is listed first, as email01.
        Assert.Equal("Supplies", Title("email01"));

        Click("email01");
        // Reading a mail removes its NewEmail component and lowers the unread count. newMail stays
        // shown while one unread mail remains.
        Assert.Null(Scenes.Find("email01").GetComponent<NewEmail>());
        Assert.Equal("1/2", Text("emailNum"));
        Assert.True(Shown("newMail"));
        Assert.True(Shown("emailDetail"));
        // Selecting an attached prop marks it, and getBtn returns from the detail to the list
        // view.
        Click("emailProp1");
        Assert.True(Shown("propSelectMark"));
        Click("getBtn");
        Assert.True(Shown("emailView"));
        // The mailbox is written to EmailData.xml under the data path. These checks search the
        // file text for each mail's attributes, with the date formatted from today.
        string file = File.ReadAllText(IOPath.Combine(Engine.DataPath, "EmailData.xml"));
        Assert.Contains("title=\"Welcome\" sender=\"Base\" date=\"" + DateTime.Now.ToString("yyyy-MM-dd") + "\" read=\"1\"", file);
        Assert.Contains("title=\"Supplies\" sender=\"HQ\"", file);
        Assert.Contains("read=\"0\"", file);

        // Rebooting main rebuilds the list from the file. The order, the top entry's position and
        // the unread state must all survive.
        Program.Boot("main");
        Program.Frames(1);
        Click("mailBtn");
        Assert.Equal("1/2", Text("emailNum"));
        Assert.True(Shown("newMail"));
        Assert.Equal("Supplies", Title("email01"));
        Assert.Equal(0f, Scenes.Find("email01").transform.localPosition.y);
        Assert.NotNull(Scenes.Find("email02").GetComponent<NewEmail>());
        Click("email02");
        Assert.Equal("0/2", Text("emailNum"));
        Assert.False(Shown("newMail"));
        // One close after opening a mail is not enough; only after the second is emailPanel
        // hidden.
        Click("emailCloseBtn");
        Click("emailCloseBtn");
        Assert.False(Shown("emailPanel"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void AShortBalanceOpensTheShopWithItsPricesAndThePromptsPagesLeadToTheShopOrTheTasks()
    {
        MainMenu(("gold", 100));
        // Spending 300 with 100 gold fails with -1 and opens the shop instead of spending.
        Assert.Equal(-1, Money.Instance.GoldAdd(-300));
        Assert.True(Shown("shopPanel"));
        // All nine products must show a price in the form "INR" followed by a number.
        for (int i = 1; i <= 9; i++) Assert.Matches(@"^INR \d+$", Text("product" + i + "/price"));
        Click("shopCloseBtn");

        // The "gold" prompt shows only its gold-and-diamond page, and its charge button swaps the
        // prompt for the shop.
        rechargeEvent.Instance.RechargePanelShow("gold");
        Assert.True(Shown("GoldAndDiamond"));
        Assert.False(Shown("Token"));
        Click("chargeBtn");
        Assert.False(Shown("rechargePanel"));
        Assert.True(Shown("shopPanel"));
        Click("shopCloseBtn");

        // The "token" prompt shows only the Token page. Its task button closes the prompt at once,
        // but the Task page is only in place after 15 frames.
        rechargeEvent.Instance.RechargePanelShow("token");
        Assert.True(Shown("Token"));
        Assert.False(Shown("GoldAndDiamond"));
        Click("tokenTaskBtn");
        Assert.False(Shown("rechargePanel"));
        Assert.Empty(Engine.Errors);
        Program.Frames(15);
        Assert.Equal("Task", Text("pageLabel"));
        Assert.True(Shown("taskPanel"));
    }

    [Fact]
    public void ThePromptOnThePanelItHidesStillOpensTheTasksAndIsFoundAgainWhenShownAgain()
    {
        MainMenu();
        rechargeEvent recharge = rechargeEvent.Instance;
        // The prompt is shown before its panel field is pointed at its own object, so showing it
        // still uses the panel it found itself.
        recharge.RechargePanelShow("token");
        recharge.rechargePanel = recharge.gameObject;   // the script on the panel it hides, as its header has it
        // The task button has to reach the Task page even though the panel it hides is the object
        // the script sits on.
        Click("tokenTaskBtn");
        Program.Frames(15);
        Assert.Equal("Task", Text("pageLabel"));
        Assert.True(Shown("taskPanel"));
        recharge.RechargePanelShow("gold");
        // Showing the prompt again keeps the same Instance instead of creating another.
        Assert.Same(recharge, rechargeEvent.Instance);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void GiftPacksShowTheirPricesAndABuyTapAloneGivesNothing()
    {
        MainMenu(("gold", 100));
        Click("activeBtn");
        Assert.Matches(@"^INR \d+$", Text("newbieMoney"));
        Assert.Matches(@"^INR \d+$", Text("weaponMoney"));
        // The newbie pack is not yet bought, so its buy button shows and its bought mark is
        // hidden.
        Assert.True(Shown("newbieGiftBtn"));
        Assert.False(Shown("newbieGift/AlreadyBuy"));
        Click("newbieGiftBtn");
        // A buy tap clears canBuy at once. The 61-frame waits let it come back, as the assert
        // below shows, before the next tap.
        Assert.False(shopUIEvent.canBuy);
        Program.Frames(61);
        Click("weaponGiftBtn");
        Program.Frames(61);
        Click("shopBtn");
        Click("product9/buyBtn");
        Program.Frames(61);
        Assert.True(shopUIEvent.canBuy);
        // None of the three taps granted anything: the balances, the pack flags, the weapon state
        // and the weapon gift button are all as before.
        Assert.Equal(100, GameData.GetInt("gold"));
        Assert.Equal(0, GameData.GetInt("diamond"));
        Assert.False(GameData.GetBool("GetNewbieGiftBag"));
        Assert.False(GameData.GetBool("GetWeaponGiftBag"));
        Assert.NotEqual(1, GameData.GetInt("Z1_JQ_LV3State"));
        Assert.True(Shown("weaponGiftBtn"));
        Click("activeCloseBtn");
        Assert.False(Shown("activePanel"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void OnlyTheSdkSuccessCallbacksGrantTheProductsAndTheBoughtPacksStayBought()
    {
        MainMenu(("gold", 100), ("LightPropNum", 1));
        Click("activeBtn");
        // Payment results arrive as PayOK messages sent to the UCIndiaSDK object, with the product
        // index as a string.
        GameObject sdk = Scenes.Find("UCIndiaSDK");
        // Product 0 adds 5000 gold: 100 becomes 5100.
        sdk.SendMessage("PayOK", "0");
        Assert.Equal(5100, GameData.GetInt("gold"));
        // Product 9 is the newbie pack. It adds 10000 gold (to 15100), 50 diamonds and 5 light
        // props (1 becomes 6), and marks the pack as bought.
        sdk.SendMessage("PayOK", "9");
        Assert.Equal(15100, GameData.GetInt("gold"));
        Assert.Equal(50, GameData.GetInt("diamond"));
        Assert.Equal(6, GameData.GetInt("LightPropNum"));
        Assert.True(GameData.GetBool("GetNewbieGiftBag"));
        Assert.True(Shown("newbieGift/AlreadyBuy"));
        Assert.False(Shown("newbieGiftBtn"));
        // Calling BillListener directly also grants: product 5 adds 50 diamonds, for 100 in all.
        BillListener.Instance.BillFinishListener("5");
        Assert.Equal(100, GameData.GetInt("diamond"));
        // Product 8 is the weapon pack. It unlocks the weapon and the fence state and marks the
        // pack as bought, while the gold label stays at 15100.
        BillListener.Instance.BillFinishListener("8");
        Assert.Equal(1, GameData.GetInt("Z1_JQ_LV3State"));
        Assert.Equal(1, GameData.GetInt("Z1_Fence3State"));
        Assert.True(GameData.GetBool("GetWeaponGiftBag"));
        Assert.False(Shown("weaponGiftBtn"));
        Assert.Equal("15100", Text("goldText"));

        // After a reboot both packs read as bought, and the weapon pack's button no longer takes a
        // click.
        Program.Boot("main");
        Program.Frames(1);
        Click("activeBtn");
        Assert.True(Shown("newbieGift/AlreadyBuy"));
        Assert.True(Shown("weaponGift/AlreadyBuy"));
        Assert.False(UICamera.Click(Scenes.Find("weaponGiftBtn")));
        Assert.Empty(Engine.Errors);
    }
}
