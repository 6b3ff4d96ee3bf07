// The host's part: the menu scenes, built from the game's classes with the fields the inspector would set
// and placeholder art. Buttons are named after the method they call, or the field that holds them.
using UnityEngine;
using UnityEngine.UI;
using GameDataEditor;

public static class Menus
{
    /// <summary>
    /// Each scene name is bound to the method that builds that scene; the garage is registered
    /// under the name "Grage", so a load of that name runs GarageScene.
    /// </summary>
    public static void Register()
    {
        Engine.Scene("LanguageChoose", LanguageChooseScene);
        Engine.Scene("Cover", CoverScene);
        Engine.Scene("LevelSelect", LevelSelectScene);
        Engine.Scene("Grage", GarageScene);
        Engine.Scene("Mode", ModeScene);
        Engine.Scene("Loading", LoadingScene);
        Engine.Scene("Shop", ShopScene);
    }

    /// <summary>
    /// Each call makes a new root node with no parent; each scene calls it once, apart from the
    /// garage, which builds its own canvas under its root.
    /// </summary>
    static Transform Canvas()
    {
        return Build.Node("Canvas", null).transform;
    }

    /// <summary>Where dialogs open (InfoWindowsCtrl looks it up by name).</summary>
    static void Windows()
    {
        // The node has no parent, and every scene that can open dialogs (level select and garage)
        // creates its own.
        Build.Node("FWindow", null);
    }

    static void Coins(Transform parent)
    {
        // The lambda runs on the new CoinBar and hands it a child label for the coin count. Level
        // select, garage and shop all share this bar.
        Build.Add<CoinBar>(Build.Node("CoinBar", parent), c => c.cointext = Build.Label(c.transform, "Coins"));
    }

    static void LanguageChooseScene()
    {
        // The controller is created before the buttons because their click actions are delegates
        // bound to this instance.
        LanguageChoose choose = Build.Obj("LanguageChoose", null, Vector3.zero).AddComponent<LanguageChoose>();
        Transform canvas = Canvas();
        Build.Say(canvas, "Title", "t_Language").gameObject.AddComponent<NicerOutline>();
        Build.Button(canvas, "Cn", choose.Cn);
        Build.Button(canvas, "En", choose.En);
    }

    static void CoverScene()
    {
        // The three scene objects sit 5 units ahead of the origin: the title at height 3, the
        // model at 0, and the look target at 1 between them.
        Cover cover = Build.Obj("Cover", null, Vector3.zero).AddComponent<Cover>();
        cover.title = Build.Obj("Title", null, new Vector3(0, 3, 5)).transform;
        cover.titlemodel = Build.Obj("TitleModel", null, new Vector3(0, 0, 5)).transform;
        cover.lookTarget = Build.Obj("LookTarget", null, new Vector3(0, 1, 5)).transform;
        Transform canvas = Canvas();
        Transform show = Build.Panel(canvas, "Show", true).transform;
        Button play = Build.Button(show, "Play", cover.Play);
        Build.Say(play.transform, "Text", "t0");
        // ColorFollow points at the Play button, so the icon is tied to the button it sits on.
        Build.Add<ColorFollow>(Build.Picture(play.transform, "Icon").gameObject, c => c.target = play);
        Build.Button(show, "Setting", cover.Setting);
        // Both ad components go on the same picture object, so they share one image.
        GameObject removeAd = Build.Picture(show, "RemoveAdButton").gameObject;
        removeAd.AddComponent<RemoveAdButton>();
        removeAd.AddComponent<HoouseAdAnim>();
        Transform setting = Build.Panel(canvas, "Setting", false).transform;
        Build.Say(setting, "Title", "t1");
        // Keeping the toggles lets Cover reach them later; their change callbacks are the Cover
        // methods passed here.
        cover.music = Switch(setting, "OnMusic", cover.OnMusic);
        cover.sound = Switch(setting, "OnSound", cover.OnSound);
        Build.Button(setting, "CloseSetting", cover.CloseSetting);
    }

    /// <summary>
    /// This builds a toggle and gives it a ToggleEx whose off image is a child picture of that same
    /// toggle. The lambda captures the local toggle to find that parent.
    /// </summary>
    static Toggle Switch(Transform parent, string name, UnityEngine.Events.UnityAction changed)
    {
        Toggle toggle = Build.Toggle(parent, name, true, changed);
        Build.Add<ToggleEx>(toggle.gameObject, t => t.off = Build.Picture(toggle.transform, "Off"));
        return toggle;
    }

    static void LevelSelectScene()
    {
        // The page is the node's RectTransform, and levelCopy is the template that LevelSelect
        // copies for each level.
        LevelSelect select = Build.Obj("LevelSelect", null, Vector3.zero).AddComponent<LevelSelect>();
        Transform canvas = Canvas();
        select.page = Build.Node("Page", canvas).GetComponent<RectTransform>();
        select.levelCopy = LevelEntry();
        Build.Button(canvas, "Shop", select.Shop);
        Coins(canvas);
        Windows();
    }

    /// <summary>The level-select entry template (a prefab in Unity).</summary>
    static GameObject LevelEntry()
    {
        // The template is built inside the builder passed to Engine.Asset; its root node gets no
        // parent.
        return Engine.Asset(() =>
        {
            GameObject root = Build.Node("LevelBar", null);
            LevelBar bar = root.AddComponent<LevelBar>();
            bar.title = Build.Label(root.transform, "Title");
            bar.target = Build.Label(root.transform, "Target");
            bar.view = Build.Picture(root.transform, "View");
            // All four medal sprites load the same placeholder path, so each medal looks alike
            // here.
            bar.medals = new[] { Build.Art("Art/icon"), Build.Art("Art/icon"), Build.Art("Art/icon"), Build.Art("Art/icon") };
            // The unlocked and locked parts are separate child nodes, and each one's GameObject is
            // stored, so LevelBar can hold one set of controls apart from the other.
            Transform unlock = Build.Node("UnlockPart", root.transform).transform;
            bar.unlockPart = unlock.gameObject;
            bar.score = Build.Label(unlock, "Score");
            bar.medal = Build.Picture(unlock, "Medal");
            Build.Button(unlock, "Join", bar.Join);
            Transform locked = Build.Node("LockPart", root.transform).transform;
            bar.lockPart = locked.gameObject;
            bar.lockView = Build.Picture(locked, "LockView");
            bar.needMedal = Build.Picture(locked, "NeedMedal");
            bar.textbg = Build.Picture(locked, "TextBg");
            bar.needMadalinfo = Build.Label(locked, "NeedMadalinfo");
            bar.watchAdUnlockbutton = Build.Button(locked, "ClickWatchAd", bar.ClickWatchAd).gameObject;
            bar.noAdAvailble = Build.Button(locked, "ClickNoAdAvailble", bar.ClickNoAdAvailble).gameObject;
            // Both ad buttons in the locked part start inactive once they are built.
            bar.watchAdUnlockbutton.SetActive(false);
            bar.noAdAvailble.SetActive(false);
            return root;
        });
    }

    static void GarageScene()
    {
        // This is the only scene that builds its own camera and puts its canvas under the scene
        // root instead of calling Canvas().
        GameObject root = Build.Obj("Garage", null, Vector3.zero);
        Garage garage = root.AddComponent<Garage>();
        garage.carMakerPoint = Build.Obj("CarMakerPoint", root.transform, Vector3.zero).transform;
        // A 10x1x10 box centred at y -0.5 has its top face at y 0, level with CarMakerPoint at the
        // origin.
        Build.Box(Build.Obj("Floor", root.transform, new Vector3(0, -0.5f, 0)), new Vector3(10, 1, 10), false, "Road");
        Transform pivot = Build.Obj("CameraPivot", root.transform, Vector3.zero).transform;
        pivot.gameObject.AddComponent<RotateCamera>();
        // As a child of the pivot, the camera sits 8 units back and 2 up; turning the pivot swings
        // it around the origin, where cars are placed.
        Build.Obj("Camera", pivot, new Vector3(0, 2, -8)).AddComponent<Camera>();
        Transform canvas = Build.Node("Canvas", root.transform).transform;
        garage.pageText = Build.Label(canvas, "PageText");
        garage.carName = Build.Label(canvas, "CarName");
        // The car name label fits its text to its size, and gets a BestFitOutline to go with it.
        garage.carName.resizeTextForBestFit = true;
        garage.carName.gameObject.AddComponent<BestFitOutline>();
        garage.medal1st = Build.Label(canvas, "Medal1st");
        garage.medal2st = Build.Label(canvas, "Medal2st");
        garage.medal3st = Build.Label(canvas, "Medal3st");
        garage.levelName = Build.Label(canvas, "LevelName");
        garage.speed = Attribute(canvas, "Speed");
        garage.stable = Attribute(canvas, "Stable");
        garage.nos = Attribute(canvas, "Nos");
        Arrow(canvas, "Left", garage.Left);
        Arrow(canvas, "Right", garage.Right);
        // One panel holds both ways of buying a car: the coin button with its price label, and the
        // real-money button with its price label.
        Transform buy = Build.Panel(canvas, "BuyButton", false).transform;
        Build.Button(buy, "OnBuyCar", garage.OnBuyCar);
        garage.carneedcoins = Build.Label(buy, "CarNeedCoins");
        Build.Button(buy, "OnRealBuy", garage.OnRealBuy);
        garage.carneedMoney = Build.Label(buy, "CarNeedMoney");
        Build.Button(canvas, "Back", garage.Back);
        // Only the start button's GameObject is kept, not its Button component.
        garage.start = Build.Button(canvas, "StartGame", garage.StartGame).gameObject;
        Coins(canvas);
        // Parts builds the four part tabs and their item lists; the garage keeps the resulting
        // panel.
        garage.updatePanel = Parts(canvas);
        ItemBar(canvas);
        Windows();
    }

    /// <summary>A page arrow: its 3D model takes the button's tint.</summary>
    static void Arrow(Transform parent, string name, UnityEngine.Events.UnityAction click)
    {
        ButtonColorToChild arrow = Build.Button<ButtonColorToChild>(parent, name, click);
        arrow.gameObject.AddComponent<UITween>();
        // The Model child carries a MeshRenderer, the 3D model whose colour follows the button's
        // tint.
        Build.Obj("Model", arrow.transform, Vector3.zero).AddComponent<MeshRenderer>();
    }

    static AttributeBar Attribute(Transform parent, string name)
    {
        // Each attribute has two bars; both RectTransforms are stored, and each bar image gets its
        // own Gradient effect.
        AttributeBar attribute = Build.Node(name, parent).AddComponent<AttributeBar>();
        Image bar = Build.Picture(attribute.transform, "Bar");
        Image bar2 = Build.Picture(attribute.transform, "Bar2");
        attribute.bar = bar.rectTransform;
        attribute.bar2 = bar2.rectTransform;
        attribute.effect = bar.gameObject.AddComponent<Gradient>();
        attribute.effect2 = bar2.gameObject.AddComponent<Gradient>();
        return attribute;
    }

    /// <summary>The four part tabs: 0 engine, 1 tyre, 2 paint, 3 nos (Garage's comment).</summary>
    static UpdatePanel Parts(Transform parent)
    {
        UpdatePanel panel = Build.Node("UpdatePanel", parent).AddComponent<UpdatePanel>();
        Transform t = panel.transform;
        panel.bPage = Build.Node("BPage", t).GetComponent<RectTransform>();
        panel.fPage = Build.Node("FPage", t).GetComponent<RectTransform>();
        panel.sideBar = Build.Node("SideBar", t);
        // The order of this array fixes the tab index: SetPage0 opens engine, and the list at
        // index 0 becomes panel.engine below.
        string[] keys = { "engine", "tyre", "paint", "nos" };
        panel.tags = new Image[keys.Length];
        panel.panels = new GameObject[keys.Length];
        CarPartItemsCtrl[] lists = new CarPartItemsCtrl[keys.Length];
        // One item template is built here and shared by all four lists.
        GameObject item = PartItem();
        for (int i = 0; i < keys.Length; i++)
        {
            // The loop variable is shared by every closure, so without this copy each tab would
            // call SetPage(4), the value i holds when the loop ends.
            int page = i;
            Button tab = Build.Button(panel.bPage, "SetPage" + i, () => panel.SetPage(page));
            panel.tags[i] = tab.GetComponent<Image>();
            // Content panels are children of the UpdatePanel itself, not of the tab page, and
            // index i of panels matches tab i.
            panel.panels[i] = Build.Node("Panel" + i, t);
            lists[i] = Build.Node(keys[i], panel.panels[i].transform).AddComponent<CarPartItemsCtrl>();
            lists[i].key = keys[i];
            lists[i].itemCopy = item;
            lists[i].page = Build.Node("Page", lists[i].transform).GetComponent<RectTransform>();
        }
        panel.engine = lists[0];
        panel.tyre = lists[1];
        panel.carpaint = lists[2];
        panel.nos = lists[3];
        return panel;
    }

    /// <summary>The part tile template: tapping it chooses the part.</summary>
    static GameObject PartItem()
    {
        return Engine.Asset(() =>
        {
            GameObject root = Build.Node("Item", null);
            CarPartItem item = root.AddComponent<CarPartItem>();
            root.AddComponent<Image>();
            // Tapping anywhere on the tile calls OnItemChoose through a persistent listener on the
            // root button.
            root.AddComponent<Button>().onClick.AddPersistentListener(item.OnItemChoose);
            item.outLine = Build.Picture(root.transform, "OutLine").gameObject;
            item.icon = Build.Picture(root.transform, "Icon");
            // The buy area is a plain node that holds the cost label; equipping has its own
            // button.
            item.buyButton = Build.Node("BuyButton", root.transform);
            item.cost = Build.Label(item.buyButton.transform, "Cost");
            item.equipButton = Build.Button(root.transform, "OnItemEquip", item.OnItemEquip).gameObject;
            item.equiped = Build.Label(root.transform, "Equiped", "EQUIPPED").gameObject;
            return root;
        });
    }

    static void ItemBar(Transform parent)
    {
        // All four buy buttons and the equip button are built with no click action; the ItemBuy
        // and ItemEqip panels are both built with false.
        GarageItemBarEx bar = Build.Node("GarageItemBarEx", parent).AddComponent<GarageItemBarEx>();
        Transform buy = Build.Panel(bar.transform, "ItemBuy", false).transform;
        bar.info = Build.Label(buy, "Info");
        bar.coinButton = Build.Button(buy, "coinButton", null);
        bar.coinsText = Build.Label(bar.coinButton.transform, "CoinsText");
        bar.moneyButton = Build.Button(buy, "moneyButton", null);
        bar.moneytext = Build.Label(bar.moneyButton.transform, "MoneyText");
        bar.watchToUnlock = Build.Button(buy, "watchToUnlock", null);
        bar.noAdAvailble = Build.Button(buy, "noAdAvailble", null);
        Transform equip = Build.Panel(bar.transform, "ItemEqip", false).transform;
        bar.equipButton = Build.Button(equip, "equipButton", null);
    }

    static void ModeScene()
    {
        ModeShow mode = Build.Obj("ModeShow", null, Vector3.zero).AddComponent<ModeShow>();
        Transform canvas = Canvas();
        string[] names = { "STUNTS MODE", "STUNTS Time Trial", "DESTROYING MODE", "DESTROYING Time Trial" };
        mode.mode = new GameObject[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            // Node i holds the label from names[i]; all four start inactive, so ModeShow decides
            // which one shows.
            mode.mode[i] = Build.Node("Mode" + i, canvas);
            Build.Label(mode.mode[i].transform, "Name", names[i]);
            mode.mode[i].SetActive(false);
        }
        Build.Button(canvas, "StartGame", mode.StartGame);
        Build.Button(canvas, "Back", mode.Back);
    }

    static void LoadingScene()
    {
        LoadingCtrl loading = Build.Obj("LoadingCtrl", null, Vector3.zero).AddComponent<LoadingCtrl>();
        Transform canvas = Canvas();
        // Only the two Transforms are kept, not the label or image components.
        loading.zi = Build.Label(canvas, "Zi", "LOADING").transform;
        loading.lun = Build.Picture(canvas, "Lun").transform;
    }

    static void ShopScene()
    {
        Transform canvas = Canvas();
        // The shop has two coin packs and one ad-removal offer; the ad offer grants 0 coins.
        Offer(canvas, "Coins1000", "coins1000", 1000, false);
        Offer(canvas, "Coins5000", "coins5000", 5000, false);
        Offer(canvas, "RemoveAd", "removead", 0, true);
        Coins(canvas);
    }

    static void Offer(Transform parent, string name, string key, int coins, bool removeAd)
    {
        SpecialOffer offer = Build.Node(name, parent).AddComponent<SpecialOffer>();
        offer.key = key;
        offer.AddCoin = coins;
        offer.removeAd = removeAd;
        // The label reads "+1000" for the first pack and "REMOVE ADS" when removeAd is true,
        // whatever coins holds.
        Build.Label(offer.transform, "Info", removeAd ? "REMOVE ADS" : "+" + coins);
        Build.Button(offer.transform, "ClickBuy", offer.ClickBuy);
    }
}
