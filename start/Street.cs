// The street: background, stall (pot, shovel, car, sand), character, fire and smoke, the pot's nuts and bucket,
// the customers' walkway, and the prefabs the scripts instantiate.
using UnityEngine;

namespace Start
{
    static partial class Scenes
    {
        static void Prefabs()
        {
            // Creating these roots first fixes their order in roots, which is the order Activate
            // switches them on; it also lets seed and row fields name Play_UI paths before Street
            // builds them.
            foreach (string r in new[] { "Prefabs", "Assets", "Data", "GamePlayManager", "Player", "Managers", "Play_UI", "UI", "UIManager" }) Go(r);

            // A pot nut: raw and cooked sprites fading into each other; its return tween lands it (onCollider).
            NutObject nut = Add<NutObject>("Prefabs/Nut", "originSprite", Spr("Prefabs/Nut/Raw", "00"), "cookSprite", Spr("Prefabs/Nut/Cooked", "0"));
            Tw<TweenAlpha>("Prefabs/Nut/Raw"); Tw<TweenAlpha>("Prefabs/Nut/Cooked");
            TweenPosition back = Tw<TweenPosition>("Prefabs/Nut");
            // The drop runs from y 300 to -380, the same height as Pot/Center and PotPosition.
            back.from = new Vector3(0, 300, 0); back.to = new Vector3(0, -380, 0);
            EventDelegate.Add(back.onFinished, nut.onCollider);
            Go("Prefabs/Nut", typeof(CircleCollider2D), typeof(Rigidbody2D));
            // Kinematic, so gravity does not move it; only its tweens and code do.
            Go("Prefabs/Nut").GetComponent<Rigidbody2D>().isKinematic = true;
            Tag("Chestnut", "Prefabs/Nut");

            // Customers 1-26 and the thief (27): walk and back sprites, pack, head, hit effect and shadow.
            for (int id = 1; id <= 27; id++)
            {
                // Ids 1 to 26 go to Prefabs/Customer1 through Customer26, and id 27 goes to
                // Prefabs/Thief.
                string p = id < 27 ? "Prefabs/Customer" + id : "Prefabs/Thief";
                // For example, id 3's Back part gets the sprite unit3_back.
                foreach (string part in new[] { "Move", "Back", "Pack", "ShowHead" }) Spr(p + "/" + part, "unit" + id + "_" + part.ToLower());
                Go(p + "/Move", typeof(Animator));
                // Only the walking sprite shows at first.
                Hide(p + "/Back", p + "/Pack", p + "/ShowHead");
                Go(p + "/Effect", typeof(SpriteRenderer), typeof(Animator));
                Go(p + "/Effect").GetComponent<SpriteRenderer>().enabled = false;
                Go(p + "/Shadow", typeof(SpriteRenderer));
                Add<BoxCollider>(p).size = new Vector3(4, 8, 100);
                // The thief walks at 0.08 against 0.05 for customers; every unit shares
                // isStealmoveSpeed 0.15 and QueueTime 2, and its part fields resolve to the
                // sprites and objects just made.
                Add<BaseUnit>(p, "id", id, "moveSpeed", id < 27 ? 0.05f : 0.08f, "isStealmoveSpeed", 0.15f, "move", p + "/Move", "back", p + "/Back",
                    "pack", p + "/Pack", "showhead", p + "/ShowHead", "attackeffect", p + "/Effect", "shadow", p + "/Shadow", "QueueTime", 2f);
            }
            Tag("thief", "Prefabs/Thief");

            // The coin that flies stolen or offline gold back to the counter.
            Spr("Prefabs/Coin", "gold");
            Add<CoinMovement>("Prefabs/Coin", "target", new Vector3(0, 900, 0));
            Tag("CoinsTag", "Prefabs/Coin");

            // Smoke puffs grow, then put themselves away for the spawner to reuse.
            Spr("Prefabs/Smoke", "smoke");
            // Ints such as -60 pass through Convert.ChangeType, so they fit int or float fields
            // alike.
            Smoke smoke = Add<Smoke>("Prefabs/Smoke", "minX", -60, "maxX", 60, "minY", -20, "maxY", 20, "speed", 2, "minScale", 0.6f, "maxScale", 1f);
            // Set returns the tween, so its 1.5 duration is set and its onFinished wired in one
            // statement.
            EventDelegate.Add(Set(Tw<TweenScale>("Prefabs/Smoke"), "duration", 1.5f).onFinished, smoke.setActiveFalse);

            Spr("Prefabs/Props", "props");
            Tag("props", "Prefabs/Props");
            Go("Prefabs/GreyBG", typeof(UISprite), typeof(BoxCollider));
            Go("Prefabs/UnlockGreyBG", typeof(UISprite), typeof(BoxCollider));

            // The upgrade list row.
            string g = "Prefabs/UpgradeRow";
            // Spr, Lbl and Btn build each child before Add resolves the field, so Conv receives a
            // component or object, not a path; countObject alone is a path, made empty by Go
            // during conversion.
            Add<UIUpgradeItemGrid>(g, "icon", Spr(g + "/Icon"), "name", Lbl(g + "/Name"), "level", Lbl(g + "/Level"),
                "AutoGold", Lbl(g + "/AutoGold"), "Gold", Spr(g + "/Gold", "gold"), "goldLabel", Lbl(g + "/Cost"),
                "Capacity", Lbl(g + "/Capacity"), "FilledBar", Spr(g + "/Bar", "bar"), "upgradeItemButton", Btn(g + "/Details", "anniu", "Details"),
                "maintainButton", Btn(g + "/Maintain", "anniu", "Maintain"), "buyButton", Btn(g + "/Buy", "anniu (1)", "Buy"), "countObject", g + "/Count");
            Tw<TweenFillAmount>(g + "/Bar");

            g = "Prefabs/AchievementRow";
            Add<UIAchievementGrid>(g, "icon", Spr(g + "/Icon"), "name", Lbl(g + "/Name"), "description", Lbl(g + "/Desc"), "reward", Lbl(g + "/Reward"));
            Row(g);
            Tag("achievementTag", g);

            g = "Prefabs/HandbookRow";
            UIHandbookGrid hb = Add<UIHandbookGrid>(g, "icon", Spr(g + "/Icon"), "name", Lbl(g + "/Name"));
            // No Row here: a plain collider takes the tap that ShowDescription answers, with no
            // drag script.
            Go(g, typeof(BoxCollider));
            OnClick(g, hb.ShowDescription);

            g = "Prefabs/InventoryRow";
            Add<UIInventoryGrid>(g, "itemName", Lbl(g + "/Name"), "ownAmount", Lbl(g + "/Amount"), "itemIcon", Spr(g + "/Icon"), "equip_label", Lbl(g + "/Equipped", "Equipped"));
            // Inventory and raw pack rows also get a plain collider rather than Row.
            Go(g, typeof(BoxCollider));

            g = "Prefabs/RawPackRow";
            Add<UIRawChestnutGrid>(g, "itemName", Lbl(g + "/Name"), "ownAmount", Lbl(g + "/Amount"), "itemIcon", Spr(g + "/Icon"));
            Go(g, typeof(BoxCollider));

            g = "Prefabs/EquipRow";
            // UINewEquipGrid.SetLayout later fills these two fields and renames each instance by
            // the item's padded unlock level.
            Add<UINewEquipGrid>(g, "icon", Spr(g + "/Icon"), "name", Lbl(g + "/Name"));
            Row(g);
            Tag("equipTag", g);

            g = "Prefabs/StyleRow";
            Add<UINewStyleGrid>(g, "icon", Spr(g + "/Icon"), "hand", Spr(g + "/Hand"), "foot", Spr(g + "/Foot"), "name", Lbl(g + "/Name"));
            Row(g);
            // Row has already added the 100-unit collider; this line widens it, so it must stay
            // after Row.
            Go(g).GetComponent<BoxCollider>().size = new Vector3(200, 400, 100);   // as wide as the style's body
            Tag("NewStyleTag", g);

            g = "Prefabs/BackgroundRow";
            Add<UIPlayerShopGrid>(g, "itemIcon", Spr(g + "/Icon"), "itemTitle", Lbl(g + "/Title"), "itemDesc", Lbl(g + "/Desc"));
            Row(g);
            Tag("playerShopTag", g);

            // Both rows are built alike; only GardenRow gets the tag, and only GardenBookRow gets
            // ShowHandbook.
            foreach (string k in new[] { "GardenRow", "GardenBookRow" })
            {
                g = "Prefabs/" + k;
                Spr(g + "/Icon"); Tw<TweenPosition>(g + "/Icon");
                Spr(g + "/Shadow"); Tw<TweenScale>(g + "/Shadow");
                // Icon and shadow are given as paths to the sprites made above; Conv resolves each
                // one to the component the field asks for.
                Add<UINewGardenChestnutGrid>(g, "icon", g + "/Icon", "shadow", g + "/Shadow", "name", Lbl(g + "/Name"), "description", Lbl(g + "/Desc"));
                Row(g);
            }
            Tag("gardenlvTag", "Prefabs/GardenRow");
            // The handbook's grid field points at its own row object.
            Add<ShowHandbook>("Prefabs/GardenBookRow", "grid", "Prefabs/GardenBookRow");

            g = "Prefabs/UserRow";
            Add<UIUserGrid>(g, "icon", Spr(g + "/Icon"), "name", Lbl(g + "/Name"), "lastActive", Lbl(g + "/LastActive"), "online", Spr(g + "/Online"),
                "addFriendButton", Btn(g + "/Add", "anniu", "Add"), "visitButton", Btn(g + "/Visit", "anniu", "Visit"), "loading", g + "/Loading");
            // The loading marker starts hidden.
            Hide(g + "/Loading");

            // Buff bars: the grid is child 0 of each bar.
            foreach (string k in new[] { "ClickGoldBuff", "AutoGoldBuff" })
            {
                // For example, Prefabs/ClickGoldBuff/Grid/Name holds that bar's effect name.
                g = "Prefabs/" + k + "/Grid";
                Add<EffectGrid>(g, "effectName", Lbl(g + "/Name"), "effectFactor", Lbl(g + "/Factor"), "effectTime", Lbl(g + "/Time"));
            }
            foreach (string k in new[] { "AutoClickBuff", "AutoClickSpeedBuff", "PreventThiefBuff", "SellSpeedBuff" })
            {
                // These four bars show an icon where the gold bars show a factor.
                g = "Prefabs/" + k + "/Grid";
                Add<DiamondEffectGrid>(g, "icon", Spr(g + "/Icon"), "effectName", Lbl(g + "/Name"), "effectTime", Lbl(g + "/Time"));
            }

            // The opening comic: one page a tap.
            Spr("Prefabs/Comic/Page1", "comic1"); Spr("Prefabs/Comic/Page2", "comic2");
            // The collider on the comic root takes the taps.
            Go("Prefabs/Comic", typeof(BoxCollider));
            Add<ComicOrder>("Prefabs/Comic");

            Spr("Prefabs/Seed", "seed");
            // The seed carries both 2D colliders and a 3D BoxCollider.
            Go("Prefabs/Seed", typeof(CircleCollider2D), typeof(Rigidbody2D), typeof(BoxCollider));
            // TopTarget and bucket name Play_UI objects before Street builds them: Go makes them
            // now under the Play_UI root, and Street's later calls find the same objects cached in
            // objs.
            Add<SeedControl>("Prefabs/Seed", "sprite", "Prefabs/Seed", "topTarget", "Play_UI/Pot/TopTarget", "bucket", "Play_UI/Pot/Bucket",
                "speed", 20f, "minRotation", -5f, "maxRotation", 5f, "minJumpHeight", 100f, "maxJumpHeight", 300f, "minJumpTime", 0.5f, "maxJumpTime", 1f);
        }

        // A list row picked by the panel's centre trigger (the row is the body) and dragged with its scroll view.
        static void Row(string g)
        {
            Set(Add<BoxCollider>(g), "isTrigger", true, "size", new Vector3(100, 100, 100));
            // Unity raises trigger events only when one of the pair has a Rigidbody; kinematic
            // keeps physics from pushing the row.
            Go(g, typeof(UIDragScrollView), typeof(Rigidbody)).GetComponent<Rigidbody>().isKinematic = true;
        }

        static void Street()
        {
            string s = "Play_UI";
            // NGUI's root scale: 2 world units for 1280 pixels (units walk and nuts hop in world units).
            Go(s).transform.localScale = Vector3.one * (2f / 1280);
            Spr(s + "/Background_SceneItem", "bg1");
            // The background component's scenebackground is the sprite on its own object.
            Add<BackgroundUpdate>(s + "/Background_SceneItem", "scenebackground", s + "/Background_SceneItem");

            // The walkway: spawn points share a parent (the customers' parent), the buy and destroy areas are triggers.
            Go(s + "/Street/LeftSpawn").transform.localPosition = new Vector3(-700, 300, 0);
            // Customers enter 700 left or right of centre at y 300.
            Go(s + "/Street/RightSpawn").transform.localPosition = new Vector3(700, 300, 0);
            // No position is set, so the buy area is a 60-wide band across the walkway's centre.
            Add<BoxCollider>(s + "/Street/BuyArea").size = new Vector3(60, 2000, 10000);
            foreach (string d in new[] { "DestroyLeft", "DestroyRight" })
            {
                Add<BoxCollider>(s + "/Street/" + d).size = new Vector3(60, 2000, 10000);
                Go(s + "/Street/" + d).GetComponent<BoxCollider>().isTrigger = true;
            }
            Go(s + "/Street/BuyArea").GetComponent<BoxCollider>().isTrigger = true;
            // Destroy areas at x ±800 span 770 to 830 with width 60, past the spawn points at 700,
            // so a new unit starts clear of them.
            Go(s + "/Street/DestroyLeft").transform.localPosition = new Vector3(-800, 0, 0);
            Go(s + "/Street/DestroyRight").transform.localPosition = new Vector3(800, 0, 0);
            Tag("BuyArea", s + "/Street/BuyArea");
            Tag("DestroyArea", s + "/Street/DestroyLeft", s + "/Street/DestroyRight");

            // The character and the stall items the equipment and style code redraws by name and tag.
            Add<CharaterStyle>(s + "/Character", "body", Spr(s + "/Character/Body", "body1"), "hand", Spr(s + "/Character/Hand", "hand1"),
                "rightCentre", s + "/Character/RightCentre");
            // The hand stirs the pot back and forth; FastFry/SlowFry change its pace.
            Set(Add<TweenRotation>(s + "/Character/Hand"), "style", UITweener.Style.PingPong, "to", new Vector3(0, 0, 30));
            Spr(s + "/Stall/Pot_SceneItem", "pot1");
            // The sand is stirred once a tap: its frames end on the resting one.
            Spr(s + "/Stall/Pot_SceneItem/Sand", "sand_3").atlas = Add<UIAtlas>("Assets/sand", "spriteNames", new[] { "sand_1", "sand_2", "sand_3" });
            // It stays off until enabled and does not loop, so it plays once through the sand_
            // sprites.
            Set(Add<UISpriteAnimation>(s + "/Stall/Pot_SceneItem/Sand"), "namePrefix", "sand_", "loop", false).enabled = false;
            // UISand sits on the pot and reaches the sand through its field.
            Add<UISand>(s + "/Stall/Pot_SceneItem", "sand", s + "/Stall/Pot_SceneItem/Sand");
            Spr(s + "/Stall/Pot_SceneItem/ExtendPart");
            Tag("sand", s + "/Stall/Pot_SceneItem/Sand");
            Tag("extendPart", s + "/Stall/Pot_SceneItem/ExtendPart");
            Spr(s + "/Stall/Shovel_SceneItem", "shovel1");
            // The shovel clip loops (started once the scene is active); its end event asks whether to stop.
            Animator shovelAnim = Set(Go(s + "/Stall/Shovel_SceneItem", typeof(Animator)).GetComponent<Animator>(), "length", 0.5f);
            ShovelAnimation shovel = Add<ShovelAnimation>(s + "/Stall/Shovel_SceneItem");
            shovelAnim.enabled = false;
            // When the clip ends, CheckIfAnimated runs before Play restarts the clip, so the check
            // sees each finished cycle.
            shovelAnim.onStateEnd = st => { shovel.CheckIfAnimated(); shovelAnim.Play("Shovel"); };
            Go(s + "/Stall/HandCentre");
            Tag("handCentre", s + "/Stall/HandCentre");
            Spr(s + "/Stall/Car/CarStreet_SceneItem", "car1");
            Spr(s + "/Stall/Car/Shadow", "shadow");
            Tag("Shadow", s + "/Stall/Car/Shadow");
            Go(s + "/Stall/Hand", typeof(Animator));
            // HandManager shares the Stall/Hand object with an Animator.
            Add<HandManager>(s + "/Stall/Hand");

            // Fire under the pot, the furnace button, smoke, and the decorative tree.
            Add<UIFire>(s + "/Fire", "SmallFire", Spr(s + "/Fire/Small", "fire"), "StrongFire", Spr(s + "/Fire/Strong", "fire_strong"));
            Add<FireObject>(s + "/Fire");
            // Only the small fire shows at first.
            Hide(s + "/Fire/Strong");
            Go(s + "/Furnace", typeof(BoxCollider), typeof(UIButtonScale));
            // OnSprite and offSprite stay strings for string fields; _onsprite and _offsprite are
            // the two sprite components.
            Add<UIFurnaceButton>(s + "/Furnace", "onSprite", "furnace_on", "offSprite", "furnace_off", "_onsprite", Spr(s + "/Furnace/On", "furnace_on"),
                "_offsprite", Spr(s + "/Furnace/Off", "furnace_off"));
            // The spawner's smoke field is the Smoke prefab built above.
            Add<SmokeSpawner>(s + "/Smoke", "smoke", "Prefabs/Smoke");
            Spr(s + "/Tree", "tree");
            Go(s + "/Tree", typeof(BoxCollider));
            Add<TreeAnimation>(s + "/Tree");
            Go(s + "/Trunk", typeof(BoxCollider));
            // The trunk's treeGroup is the Tree object.
            Add<TrunkAnimation>(s + "/Trunk", "treeGroup", s + "/Tree");

            // The pot: the nuts hop inside the walls around "center" and fly to the bucket when a pack is sold.
            string p = s + "/Pot";
            Go(p + "/Center").transform.localPosition = new Vector3(0, -380, 0);
            Tag("center", p + "/Center");
            Go(p + "/PotPosition", typeof(iTween)).transform.localPosition = new Vector3(0, -380, 0);
            // 1 << 8 is 256, the mask for layer 8, which the walls below are put on.
            Add<RandomDestination>(p + "/PotPosition", "mask", (LayerMask)(1 << 8));
            foreach (var w in new[] { ("WallLeft", -150f, 0f), ("WallRight", 150f, 0f), ("WallTop", 0f, 80f), ("WallBottom", 0f, -80f) })
            {
                // A wall with x offset 0 is horizontal, 300 by 10; a side wall is 10 by 160. So
                // left and right sit at x ±150 and top and bottom at y ±80, enclosing a 300 by 160
                // box around PotPosition.
                Add<BoxCollider2D>(p + "/PotPosition/" + w.Item1).size = new Vector2(w.Item2 == 0 ? 300 : 10, w.Item2 == 0 ? 10 : 160);
                Go(p + "/PotPosition/" + w.Item1).transform.localPosition = new Vector3(w.Item2, w.Item3, 0);
                Go(p + "/PotPosition/" + w.Item1).layer = 8;
            }
            Btn(p + "/PotSprite", "pot");
            // TopTarget sits 250 to the right of the pot.
            Go(p + "/TopTarget").transform.localPosition = new Vector3(250, 0, 0);
            Spr(p + "/Bucket", "bucket");
            Go(p + "/Bucket", typeof(Rigidbody2D));
            Go(p + "/Bucket").GetComponent<Rigidbody2D>().isKinematic = true;
            Add<BoxCollider2D>(p + "/Bucket").isTrigger = true;
            Go(p + "/Bucket").transform.localPosition = new Vector3(350, -300, 0);
            Add<BucketController>(p + "/Bucket");
            // The full-bucket sprite starts hidden; its scale tween is the bucket_tween given to
            // PotManager.
            Spr(p + "/Bucket/Full", "bucket_full").enabled = false;
            // This is the PotManager that GamePlayManager's potManager points at; it is given the
            // Nut prefab, totalNut 6 and a borderSize of 80 by 30.
            Add<PotManager>(p + "/Nuts", "nutObject", "Prefabs/Nut", "totalNut", 6, "borderSize", new Vector2(80, 30), "topTarget", p + "/TopTarget",
                "bucket", p + "/Bucket", "pot", p + "/PotSprite", "bucket_tween", Tw<TweenScale>(p + "/Bucket/Full"));
        }
    }
}
