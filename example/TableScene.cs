/*
 * Builds every object of the table and inventory scenes before the first frame. Go is the base
 * helper: it creates a named object, attaches it under a parent with a reset local transform, and
 * adds components; the other helpers build on it. Build fills each script's public fields with the
 * objects it has just made, so a script's fields are complete only once its block has run.
 * GameFENBV points at objects from many earlier blocks, so it is made near the end. Objects made
 * with no parent become roots, the top level of the paths TableScreen.Find walks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The host's part of what Unity does: builds the table scene the scripts expect (every object they look up
/// by name and the public fields a scene sets), and the small inventory scene of NGUI's example scripts.
/// Objects are made in the order their Starts need.
/// </summary>
public static class TableScene
{
    /// <summary>
    /// The number of seats at the table; it sizes every per-seat array and loop in Build.
    /// </summary>
    public const int Seats = 4;

    public static void Build()
    {
        // Names layers 8 and 9 before any object is made.
        EngineHost.Layers[8] = "2d";
        EngineHost.Layers[9] = "3d";
        // The two prefabs share one structure from CardPrefab and differ only in name; instances
        // are made from them further down.
        GameObject handCard = CardPrefab("handcard");
        GameObject deskCard = CardPrefab("deskcard");
        // The table's dealt cards lie face down until the code turns them.
        GameObject backCard = CardPrefab("deskcard");
        // This is a third prefab, separate from deskCard, so setting TurnRound here leaves
        // deskCard's copies (the comparison rows and UiShowSpe) unchanged.
        backCard.GetComponent<Pk>().TurnRound = true;

        Go("HallCamera", null, typeof(Camera), typeof(UIHall));

        // Six sources, track0 to track5, each on its own child; the SoundType values index the
        // first five.
        SoundHelper sound = Go("Sound", null).AddComponent<SoundHelper>();
        sound.targets = new AudioSource[6];
        for (int i = 0; i < sound.targets.Length; i++) sound.targets[i] = Add<AudioSource>(sound.transform, "track" + i);

        Go("Net", null, typeof(MessageManage));

        // The countdown: GameFENBV places it at start.
        UIDaoJiShi daojishi = Go("UIDaoJiShi", null).AddComponent<UIDaoJiShi>();
        daojishi.zi = Label(daojishi.transform, "zi");
        daojishi.zi_ani = daojishi.zi.gameObject.AddComponent<Animation>();
        daojishi.back = Add<UISlicedSprite>(daojishi.transform, "back");

        GameObject game = Go("GameRun", null, typeof(PkHelp), typeof(HandpaiFX), typeof(GameMsg), typeof(GameRun));
        // The one Material object goes both to GameRun.deskMian and to the table's renderer, and
        // TableScreen prints the renderer's material colour.
        Material table = new Material { name = "deskMian" };
        game.GetComponent<GameRun>().deskMian = table;
        Add<Renderer>(game.transform, "table").material = table;
        Handspai hands = game.AddComponent<Handspai>();
        // Four empty seat points, seat0 to seat3, under GameRun; dealt cards are made from the
        // face-down prefab, and hand cards from the hand-card prefab.
        hands.KeyPoint = Points(game.transform, "seat", Seats);
        hands.PrefPai = backCard;
        hands.hanpaiPrefPai = handCard;
        DeskPai pile = game.AddComponent<DeskPai>();
        pile.KeyPoint = Points(game.transform, "pile", 1);
        pile.Preset = backCard;

        Bipai bipai = Go("Bipai", null).AddComponent<Bipai>();
        bipai.Allplaypai = new PaiZu[Seats];
        for (int i = 0; i < Seats; i++)
        {
            // Each seat gets play0 to play3 with rows tdpai, zdpai and wdpai of 3, 5 and 5 cards
            // named desk_0 and up. The three Pk lists start empty; the row objects are not added
            // to them here.
            GameObject play = Go("play" + i, bipai.transform, typeof(Animation));
            PaiZu paizu = play.AddComponent<PaiZu>();
            paizu.tdpai = new List<Pk>();
            paizu.zdpai = new List<Pk>();
            paizu.wdpai = new List<Pk>();
            Cards(deskCard, Go("tdpai", play.transform).transform, "desk_", 3);
            Cards(deskCard, Go("zdpai", play.transform).transform, "desk_", 5);
            Cards(deskCard, Go("wdpai", play.transform).transform, "desk_", 5);
            bipai.Allplaypai[i] = paizu;
        }
        bipai.Chupaipos = Points(bipai.transform, "chupaipos", Seats);
        bipai.KeyPoint = Points(bipai.transform, "keypoint", Seats);

        UIChuapai chupai = Go("UIChuapai", null).AddComponent<UIChuapai>();
        Transform panel = Go("ChupaiPanel", chupai.transform).transform;
        Transform rows = Go("Chupai", panel).transform;
        // Three rows under ChupaiPanel/Chupai: Chupai_0 holds 3 hand cards, Chupai_1 and Chupai_2
        // hold 5 each.
        for (int i = 0; i < 3; i++) Cards(handCard, Go("Chupai_" + i, rows).transform, "UI_puke_", i == 0 ? 3 : 5);
        chupai.keytran = new[] { panel };
        // Each "name:caption" string becomes a button object named by the part before the colon,
        // e.g. btnTd. The transforms are kept in the array in the order listed.
        chupai.butt = new[] { "btnTd:头道", "btnZd:中道", "btnWd:尾道", "btnNoTd:取消头道", "btnNoZd:取消中道", "btnNoWd:取消尾道" }
            .Select(n => Button(panel, n).transform).ToArray();
        // These two buttons are made but stored in no field; they are reached only by name.
        Button(panel, "btnOk:确定");
        Button(panel, "btnNoAll:全部取消");
        chupai.rightbutt = new[] { Button(panel, "btnSpec:特殊牌型").transform };

        UIbuttopt buttopt = Go("UIbuttopt", null).AddComponent<UIbuttopt>();
        buttopt.butt = new[] { "yid:一对", "liangd:两对", "sant:三条", "sunz:顺子", "tongh:同花", "hul:葫芦", "sit:铁支", "tonghs:同花顺" }
            .Select(n => Button(buttopt.transform, n).transform).ToArray();
        buttopt.back = Add<UISlicedSprite>(buttopt.transform, "back").transform;
        buttopt.tishi = Go("tishi", buttopt.transform).transform;
        // A label colour alpha of 0 keeps this label off the printed screen, since
        // TableScreen.Describe skips labels whose bColor alpha is 0.
        Label(buttopt.tishi, "Label").bColor = new Color(1, 1, 1, 0);

        Transform mainOper = Go("UIMainOper", null, typeof(UIMainOper)).transform;
        foreach (string n in new[] { "btnBegin:开始", "btnReady:准备", "btnLeave:换桌" }) Button(mainOper, n).AddComponent<UIImageButton>();

        Transform frmTips = Go("UIFrmTips", null, typeof(UIFrmTips)).transform;
        Label(frmTips, "lbTip");

        Transform userInfo = Go("UIUserInfo", null, typeof(UIUserInfo)).transform;
        for (int i = 0; i < Seats; i++)
        {
            // The collider on each user slot makes it clickable.
            Transform user = Go("user" + i, userInfo, typeof(BoxCollider)).transform;
            Label(user, "name");
            Label(user, "coin");
            Add<UISprite>(user, "back");
            Transform frm = Go("frm" + i, userInfo).transform;
            foreach (string n in new[] { "lbid", "lbName", "lbCoin", "lbQuan" }) Label(frm, n);
            Add<UISprite>(frm, "headimg");
            Add<UISprite>(frm, "lvimg");
            for (int j = 0; j < 5; j++) Add<UISprite>(frm, "lvico" + j);
        }

        Transform suanfen = Go("IPSuanfen", null, typeof(IPSuanfen)).transform;
        for (int i = 0; i < Seats; i++)
        {
            Transform mianban = Go("mianban", Go("play_" + i, suanfen).transform).transform;
            Label(mianban, "shui");
            Label(mianban, "coin");
            Label(mianban, "name");
            Label(Go("heji", mianban).transform, "heji");
        }

        UIbipai uibipai = Go("UIbipai", null).AddComponent<UIbipai>();
        uibipai.Allplay = new Transform[Seats];
        uibipai.Allwin = new Transform[Seats];
        for (int i = 0; i < Seats; i++)
        {
            Transform type = Go("type" + i, uibipai.transform, typeof(Animation)).transform;
            foreach (string n in new[] { "hulu_all", "sansha_all", "sitiao", "tonghuashun_all" }) Go(n, type);
            Add<UISlicedSprite>(type, "paitype");
            uibipai.Allplay[i] = type;
            Transform win = Go("win" + i, uibipai.transform).transform;
            Add<UISlicedSprite>(win, "back");
            Label(win, "win");
            uibipai.Allwin[i] = win;
        }
        Transform jilu = Go("Jiludefen", uibipai.transform).transform;
        // Starts at 1, so Jiludefen holds only play_1 to play_3, each with pai_0 to pai_2; there
        // is no play_0.
        for (int i = 1; i < Seats; i++)
        {
            Transform play = Go("play_" + i, jilu).transform;
            for (int j = 0; j < 3; j++)
            {
                Transform pai = Go("pai_" + j, play).transform;
                Add<UISlicedSprite>(pai, "back");
                Label(pai, "win");
            }
        }

        UIdaQiang daqiang = Go("UIdaQiang", null).AddComponent<UIdaQiang>();
        for (int i = 0; i < Seats; i++)
        {
            // fanpao, miaozj and dank are filled in place rather than created here. They must
            // already hold at least Seats elements when the component is added, or indexing them
            // throws. defen, below, is created here.
            daqiang.fanpao[i] = Go("fanpao" + i, daqiang.transform, typeof(Animation)).transform;
            Go("smoke", daqiang.fanpao[i], typeof(ParticleSystem), typeof(Renderer));
            daqiang.miaozj[i] = Go("miaozj" + i, daqiang.transform).transform;
            daqiang.dank[i] = Go("dank" + i, daqiang.transform).transform;
            for (int j = 0; j < 3; j++)
            {
                Go("dank_" + j, daqiang.dank[i]);
                Go("ex_" + j, daqiang.dank[i], typeof(ParticleSystem));
            }
        }
        daqiang.quanleda = Go("quanleda", daqiang.transform).transform;
        daqiang.defen = new Transform[Seats];
        // Label returns the label; .transform.parent gives back the defenN container, so the field
        // holds the container, not the label.
        for (int i = 0; i < Seats; i++) daqiang.defen[i] = Label(Go("defen" + i, daqiang.transform).transform, "Label").transform.parent;

        UiShowSpe showSpe = Go("UiShowSpe", null).AddComponent<UiShowSpe>();
        showSpe.players = Points(showSpe.transform, "spe", Seats);
        showSpe.paipre = deskCard;

        Transform tishi = Go("uitypetishi", null, typeof(uitypetishi)).transform;
        for (int i = 0; i < Seats; i++)
        {
            // Every seat gets play{i}/form/play2 with an animated paitype label. Only seat 0's
            // form also carries introduce and paitype labels directly.
            Transform form = Go("form", Go("play" + i, tishi).transform).transform;
            Label(Go("play2", form, typeof(Animation)).transform, "paitype");
            if (i == 0)
            {
                Label(form, "introduce");
                Label(form, "paitype");
            }
        }

        ZNkaig znkaig = Go("ZNkaig", null).AddComponent<ZNkaig>();
        // As an NGUI checkbox, its eventReceiver and functionName make a toggle send Charbox to
        // the ZNkaig object.
        znkaig.chec = Button(znkaig.transform, "chec:智能理牌").AddComponent<UICheckbox>();
        znkaig.chec.eventReceiver = znkaig.gameObject;
        znkaig.chec.functionName = "Charbox";
        znkaig.tran = new[] { Button(znkaig.transform, "btnZn:智能").transform, znkaig.chec.transform, Button(znkaig.transform, "btnOk:确定").transform };

        UIfanjiandj fanjiandj = Go("UIfanjiandj", null).AddComponent<UIfanjiandj>();
        fanjiandj.back = Add<UISlicedSprite>(fanjiandj.transform, "back").transform;
        fanjiandj.fanjiandj = Label(Go("fanjiandj", fanjiandj.transform).transform, "coin").transform.parent;
        fanjiandj.caifubl = Label(Go("caifubl", fanjiandj.transform).transform, "caifu").transform.parent;

        UIchupOk chupOk = Go("UIchupOk", null).AddComponent<UIchupOk>();
        chupOk.Allok = Points(chupOk.transform, "ok", Seats);
        foreach (Transform ok in chupOk.Allok) ok.gameObject.AddComponent<UISprite>().spriteName = "ok";

        GameState state = Go("GameState", null).AddComponent<GameState>();
        // With no colon in the name, the caption is the name itself: Split yields one part, so
        // tishi0 to tishi4 are captioned tishi0 to tishi4.
        state.tran = Enumerable.Range(0, 5).Select(i => Button(state.transform, "tishi" + i).transform).ToArray();

        Now_Teach teach = Go("Now_Teach", null).AddComponent<Now_Teach>();
        Transform teachPanel = Go("TeachPanel", teach.transform).transform;
        teach.panel = Go("pages", teachPanel).transform;
        teach.page = Points(teach.panel, "page", 3);
        for (int i = 0; i < 3; i++)
        {
            // Pages lie 550 apart along x: page0 at 0, page1 at 550, page2 at 1100.
            teach.page[i].localPosition = new Vector3(550 * i, 0, 0);
            teach.page[i].gameObject.AddComponent<UISprite>().spriteName = "teach" + i;
        }
        foreach (string n in new[] { "btnNext:下一页", "btnLast:上一页", "btnClose:关闭" }) Button(teachPanel, n);
        teach.tran = new[] { teachPanel };

        // Made after every object its fields reference, so all of them exist when the fields are
        // set below.
        GameFENBV layout = Go("GameFENBV", null).AddComponent<GameFENBV>();
        layout.main_camera = Go("MainCamera", null, typeof(Camera)).GetComponent<Camera>();
        layout.hand_camera = Go("HandCamera", null, typeof(Camera)).GetComponent<Camera>();
        layout.chupaimb = panel;
        layout.buttmb = buttopt.transform;
        layout.suanfmb = suanfen;
        // daojs and daojishi both point at the same countdown transform.
        layout.daojs = daojishi.transform;
        layout.tishi = frmTips;
        layout.daojishi = daojishi.transform;
        layout.gamesatebutt = state.transform;
        // The lookup works because the buttons were made under teachPanel a few lines above;
        // FindChild takes the object name, not the caption.
        layout.Teach_butt = new[] { teachPanel.FindChild("btnNext"), teachPanel.FindChild("btnLast") };
        layout.fangdi = Go("fangdi", null).transform;

        cameraYingzi shadow = Go("ShadowCamera", null, typeof(Camera)).AddComponent<cameraYingzi>();
        shadow.currC = shadow.GetComponent<Camera>();
        // The shader is created here with only a name, which TableScreen prints when it is the
        // camera's replacement shader.
        shadow.shader = new Shader { name = "yingzi" };

        ChatBoxex chat = Go("ChatBoxex", null).AddComponent<ChatBoxex>();
        chat.ChatBox = new UIGameTip[Seats];
        for (int i = 0; i < Seats; i++)
        {
            chat.ChatBox[i] = Go("chat" + i, chat.transform).AddComponent<UIGameTip>();
            Label(chat.ChatBox[i].transform, "lbTip");
        }
    }

    /// <summary>
    /// The NGUI example scene: a database of four items, a character with attachment points that equips
    /// items 1 and 2 at start, a button that equips a random item, equipment slots and a storage of four.
    /// </summary>
    public static void BuildInventory()
    {
        // Items get ids 1 to 4 in name order, each with a level range five wide. Sword is 1–5,
        // Shield 6–10, Helmet 11–15 and Ring 16–20.
        InvDatabase database = Go("InvDatabase", null).AddComponent<InvDatabase>();
        string[] names = { "Sword", "Shield", "Helmet", "Ring" };
        InvBaseItem.Slot[] slots = { InvBaseItem.Slot.Weapon, InvBaseItem.Slot.Shield, InvBaseItem.Slot.Head, InvBaseItem.Slot.Trinket };
        for (int i = 0; i < names.Length; i++)
        {
            GameObject model = Go(names[i].ToLowerInvariant(), null);
            // The item's model is registered with EngineHost.MakeAsset, as the card prefabs are.
            EngineHost.MakeAsset(model);
            database.items.Add(new InvBaseItem { id16 = i + 1, name = names[i], slot = slots[i], minItemLevel = 5 * i + 1, maxItemLevel = 5 * i + 5, attachment = model });
        }

        GameObject character = Go("Character", null);
        InvEquipment equipment = character.AddComponent<InvEquipment>();
        // Ids 1 and 2 are the Sword and the Shield.
        character.AddComponent<EquipItems>().itemIDs = new[] { 1, 2 };
        // Only the first three slots get attachment points (WeaponPoint, ShieldPoint, HeadPoint);
        // a Trinket has none to attach to.
        for (int i = 0; i < 3; i++) Go(slots[i] + "Point", character.transform).AddComponent<InvAttachmentPoint>().slot = slots[i];

        // A null parent makes RandomItem a root object.
        Button(null, "RandomItem").AddComponent<EquipRandomItem>().equipment = equipment;

        Transform equipSlots = Go("EquipmentSlots", null).transform;
        foreach (InvBaseItem.Slot slot in slots)
        {
            // Each equipment slot button is named after its enum value, e.g. Weapon.
            UIEquipmentSlot s = Button(equipSlots, slot.ToString()).AddComponent<UIEquipmentSlot>();
            s.equipment = equipment;
            s.slot = slot;
        }
        UIItemStorage storage = Go("Storage", null).AddComponent<UIItemStorage>();
        for (int i = 0; i < 4; i++)
        {
            // Storage slots slot0 to slot3 index positions 0 to 3 of the one storage.
            UIStorageSlot s = Button(storage.transform, "slot" + i).AddComponent<UIStorageSlot>();
            s.storage = storage;
            s.slot = i;
        }
    }

    /// <summary>
    /// A card prefab: the card with its collider, and under "pai" the sprites of back, face, rank, suits and tint.
    /// </summary>
    static GameObject CardPrefab(string name)
    {
        // The BoxCollider is added first so its reference can be stored in pk.col.
        GameObject card = Go(name, null, typeof(BoxCollider));
        Pk pk = card.AddComponent<Pk>();
        pk.col = card.GetComponent<BoxCollider>();
        pk.pai = Go("pai", card.transform).transform;
        pk.tmp_back = Add<UISlicedSprite>(pk.pai, "back");
        pk.tmp_face = Add<UISlicedSprite>(pk.pai, "face");
        pk.tmp_paival = Add<UISlicedSprite>(pk.pai, "paival");
        pk.tmp_dhua = Add<UISlicedSprite>(pk.pai, "dhua");
        pk.tmp_xhua = Add<UISlicedSprite>(pk.pai, "xhua");
        pk.tmp_col = Add<UISlicedSprite>(pk.pai, "col");
        pk.tmp_back.spriteName = "back";
        pk.tmp_face.spriteName = "face";
        // A tint with alpha 0 keeps TableScreen.Card from reporting the card as dim until the tint
        // is raised.
        pk.tmp_col.color = new Color(1, 1, 1, 0);
        EngineHost.MakeAsset(card);
        return card;
    }

    static void Cards(GameObject prefab, Transform parent, string prefix, int count)
    {
        for (int i = 0; i < count; i++)
        {
            // Each copy is renamed prefix plus its index, e.g. desk_0 to desk_4. Attach then
            // resets its local transform under the new parent.
            GameObject card = (GameObject)UnityEngine.Object.Instantiate(prefab);
            card.name = prefix + i;
            Attach(card, parent);
        }
    }

    static Transform[] Points(Transform parent, string prefix, int count)
    {
        // Plain empty objects named prefix0, prefix1, and so on, used as positions or containers.
        return Enumerable.Range(0, count).Select(i => Go(prefix + i, parent).transform).ToArray();
    }

    /// <summary>
    /// A button as NGUI makes one: a collider, a Background sprite and a Label; "name:caption".
    /// </summary>
    static GameObject Button(Transform parent, string nameAndCaption)
    {
        // The caption is the last part, so a name with no colon is used as its own caption.
        string[] parts = nameAndCaption.Split(':');
        GameObject button = Go(parts[0], parent, typeof(BoxCollider));
        Add<UISlicedSprite>(button.transform, "Background").spriteName = "butt";
        Label(button.transform, "Label", parts[parts.Length - 1]);
        return button;
    }

    static UILabel Label(Transform parent, string name, string text = "")
    {
        UILabel label = Add<UILabel>(parent, name);
        label.text = text;
        return label;
    }

    static T Add<T>(Transform parent, string name) where T : Component
    {
        return Go(name, parent).AddComponent<T>();
    }

    static GameObject Go(string name, Transform parent, params Type[] components)
    {
        GameObject go = new GameObject(name);
        // Without a parent the object stays a root, reached first by TableScreen's paths.
        if (parent != null) Attach(go, parent);
        foreach (Type t in components) go.AddComponent(t);
        return go;
    }

    static void Attach(GameObject go, Transform parent)
    {
        // Local position, rotation and scale are reset after parenting, so every child sits at its
        // parent's origin unscaled.
        go.transform.parent = parent;
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one;
    }
}
