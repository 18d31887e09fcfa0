// The "Player" prefab as the editor stored it: the scripts, the children and names they look up,
// and its UI (inactive but for its owner, which playerSetup turns on).
using System.Linq;
using Photon.Pun;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static Example.Editor;

namespace Example
{
    /// <summary>
    /// Builds the SkillListButton prefab and then the Player prefab, wiring each script's fields to
    /// children made in the same pass and passing both to Register.
    /// </summary>
    static class PlayerPrefab
    {
        /// <summary>
        /// The layer index given to the feet child; any code that filters by this layer relies on
        /// the two matching.
        /// </summary>
        public const int FeetLayer = 8;

        public static void Build()
        {
            // Built and registered first, because the Player's build below fetches it by name
            // through Prefab("SkillListButton").
            BuildSkillListButton();

            var player = Obj("Player", null, 0, 0, "Player");
            var pv = player.Add<PhotonView>();
            player.Add<PhotonTransformView>();
            player.Add<Rigidbody2D>();
            // The body box is 0.8 wide and 1 high around the origin, so it spans y from -0.5 to
            // 0.5; it is the only box here passed false as its last argument.
            Box(player, 0.8f, 1f, false);

            var sprite = Obj("sprite", player.transform);
            sprite.Add<SpriteRenderer>(s => s.sprite = Art("PlayerSprite"));
            var anim = sprite.Add<Animator>();
            sprite.Add<TrailRenderer>(t => t.enabled = false);
            // World labels are stacked above the player: the name at 0.8, the party name at 1.1
            // (disabled) and the online text at 1.5 (object inactive); the HP canvas hangs below
            // at -0.7.
            var nameText = WorldLabel(player.transform, "nameText", "", 0.8f);
            WorldLabel(player.transform, "partyNameText", "", 1.1f).enabled = false;
            var worldCanvas = Obj("worldspace_canvas", player.transform, 0, -0.7f);
            var hpSlider = Bar(worldCanvas.transform, "HpSlider");
            var hpBar = Picture(hpSlider.transform, "Fill");
            var hpText = Label(worldCanvas.transform, "HpText");
            var textOnline = WorldLabel(player.transform, "textOnline", "", 1.5f);
            textOnline.gameObject.SetActive(false);
            // The camera is created with false and placed at z -10, in front of the z 0 plane
            // where the 2D sprites lie; playerSetup receives it as cam.
            var cam = Obj("Camera", player.transform, 0, 0, "MainCamera", false);
            cam.transform.localPosition = new Vector3(0, 0, -10);
            cam.Add<Camera>();
            cam.Add<Animator>();
            // The feet box is 0.5 by 0.1, centred at -0.45, so it spans y -0.5 to -0.4 and lines
            // up with the bottom edge of the body box.
            var feet = Obj("feet", player.transform, 0, -0.45f, "playerFeet");
            feet.layer = FeetLayer;
            Box(feet, 0.5f, 0.1f, true);
            var itemHolder = Obj("itemHolder", player.transform, 0.4f, 0);
            itemHolder.Add<SpriteRenderer>();
            var damagePos = Obj("damagePos", player.transform, 0, 1f);
            var attackingContent = Obj("AttackingContent", player.transform);
            var sounds = Obj("Sounds", player.transform);
            // a skill to try without equipping it: testSkill puts it on key t
            var testDash = Obj("TestSkill", attackingContent.transform);
            // The test skill carries its own PhotonView, separate from the one on the root.
            testDash.Add<PhotonView>();
            // Its skill_id is looked up by the "DashSkill" prefab name, so it shares its id with
            // the registered DashSkill prefab; its other values are set here on this copy only.
            var dash = testDash.Add<DashSkill>(d => { d.skill_id = Data.SkillId("DashSkill"); d.cooldownTime = 3; d.mana_use = 10; d.speedMultiSet = 8; d.duration_of_dash = 1; });
            testDash.Add<testSkill>(t => t.skill = dash);

            // scripts on the root, those playerSetup turns on for the owner left off
            var stat = player.Add<playerStat>(s =>
            {
                s.enabled = false;
                s.pv = pv;
                s.exp = Data.Exp();
                s.manaMax = 100;
                s.currentMana = 100;
                s.timeWaitBattleEnd = 5;
                s.healselfWait = 1;
                // timeLerp is set through Field by its name, whereas the neighbouring members are
                // assigned directly.
                Field(s, "timeLerp", 5f);
                s.player_anim = anim;
                s.slider_hp_worldspace = hpSlider;
                s.hp_text_worldspace = hpText;
                s.slider_bar_worldspace = hpBar;
            });
            var setup = player.Add<playerSetup>(s =>
            {
                s.name_text = nameText;
                s.cam = cam;
                s.textOnline = textOnline.gameObject;
                s.itemHolder = itemHolder;
                s.worldspace_canvas = worldCanvas;
                s.anim_player = anim;
                // One placeholder controller per class in Data.Classes order, named after the
                // class; a class named Warrior gets "WarriorAnimator". Index i of anims therefore
                // goes with class i.
                s.anims = Data.Classes.Select(c => new RuntimeAnimatorController { name = c.name + "Animator" }).ToArray();
                s.AttackingList = attackingContent;
            });
            // classController, movement, uiPlayer, inventory, party_system and party_request_warn
            // start disabled, while raceController, attacking, showDamageText, shopping and
            // gachaSystem are left as added.
            var classes = player.Add<classController>(c => { c.enabled = false; c.classes = Data.ClassStructs(); c.player = stat; });
            var race = player.Add<raceController>(r => r.player = stat);
            var move = player.Add<movement>(m => { m.enabled = false; m.animator = anim; m.PlayerStat = stat; });
            var ui = player.Add<uiPlayer>(u => u.enabled = false);
            var inv = player.Add<inventory>(i => i.enabled = false);
            var attack = player.Add<attacking>();
            var damageText = player.Add<showDamageText>(d => d.showDamagePos = damagePos.transform);
            var party = player.Add<party_system>(p => p.enabled = false);
            var warn = player.Add<party_request_warn>(p => p.enabled = false);
            var shop = player.Add<shopping>();
            var gacha = player.Add<gachaSystem>();
            player.Add<sound_effect>(s =>
            {
                // Each sound gets its own child under Sounds with an AudioSource, named after the
                // sound_effect field it fills.
                AudioSource Sound(string name) => Obj(name, sounds.transform).Add<AudioSource>();
                s.button_click = Sound("button_click");
                s.eat = Sound("eat");
                s.heal = Sound("heal");
                s.button_click_burp = Sound("button_click_burp");
            });
            // The stun_effect prefab must already be registered under that name when this line
            // runs; Skills.Build registers it.
            player.Add<player_effect>(e => e.stun_effect = Prefab("stun_effect"));
            player.Add<spawningPlayer>();

            // These cross-references are set only after every component exists, because each
            // initializer above can reach only the components created before it.
            setup.ClassControllerScript = classes;
            setup.RaceControllerScript = race;
            setup.MovementScript = move;
            setup.uiPlayerScript = ui;
            setup.inventoryScript = inv;
            setup.playerStatScript = stat;
            setup.attackingScript = attack;
            setup.showDamageTextScript = damageText;
            // uiPlayer gets the same AttackingContent object that holds the test skill.
            ui.AttackingContent = attackingContent;

            // ---- the owner's UI ----
            var canvas = Ui("Canvas", player.transform, false);
            // All of the owner's UI hangs from this canvas, which is created with false;
            // playerSetup holds it as inputerCanva.
            setup.inputerCanva = canvas;

            var hud = Ui("HUD", canvas.transform);
            stat.healthBar = Picture(hud.transform, "HealthBar");
            stat.healthBarText = Label(hud.transform, "HealthText");
            stat.levelText = Label(hud.transform, "LevelText");
            stat.expValue = Bar(hud.transform, "ExpBar");
            stat.expText = Label(hud.transform, "ExpText");
            stat.manaValue = Bar(hud.transform, "ManaBar");
            stat.manaText = Label(hud.transform, "ManaText");
            stat.moneyValue = Label(hud.transform, "MoneyText");
            stat.pointText = Label(hud.transform, "PointText");
            // The battle board is created with false and carries the fixed text "In battle".
            stat.showIsBattleBoard = Ui("BattleBoard", hud.transform, false);
            Label(stat.showIsBattleBoard.transform, "Text", "In battle");

            var menu = Ui("MenuButton", canvas.transform);
            ui.MenuButton = menu;
            // Each menu button names the method to call on its target: three methods on uiPlayer
            // and one on party_system.
            Btn(menu.transform, "OpenSkillTree", ui, "OpenSkillTreeSystem");
            Btn(menu.transform, "OpenInventory", ui, "OpenInventorySystem");
            Btn(menu.transform, "OpenSkillList", ui, "OpenSkillListBoard");
            Btn(menu.transform, "OpenParty", party, "openPartyBoard");

            var chat = Ui("ChatSystem", canvas.transform);
            ui.ChatSystem = chat;
            // The chat field goes to playerSetup, the same component whose sendText the SendButton
            // below names.
            setup.inputField = Ui("ChatInput", chat.transform).Add<TMP_InputField>();
            Btn(chat.transform, "SendButton", setup, "sendText");

            var skillSet = Ui("SkillSetSystem", canvas.transform);
            ui.skillSetSystem = skillSet;
            var skillBar = Ui("SkillBar", skillSet.transform);
            // Raises the skill bar 63 units above its anchor.
            skillBar.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 63f);
            // Four slots in the order Z, X, C, V, so skillset_button_list[0] is Z's slot. Each
            // slot's icon is disabled and its cooldown picture is created with false, so an empty
            // slot shows nothing.
            ui.skillset_button_list = new[] { "Z", "X", "C", "V" }.Select(key =>
            {
                var slot = Ui("Slot" + key, skillBar.transform).Add<skillSetButton>();
                slot.image = Picture(slot.transform, "Icon");
                slot.image.enabled = false;
                slot.cooldownBoard = Picture(slot.transform, "Cooldown", null, false);
                slot.cooldownText = Label(slot.cooldownBoard.transform, "CooldownText");
                return slot;
            }).ToArray();

            ui.hintTextPlayer = Label(canvas.transform, "HintText");

            var addition = Ui("AdditionBoard", canvas.transform);
            ui.anim_additionBoard = addition.Add<Animator>();
            var statBoard = Ui("StatBoard", addition.transform).Add<character_stat_update>();
            statBoard.hp_text = Label(statBoard.transform, "HpStat");
            statBoard.melee_text = Label(statBoard.transform, "MeleeStat");
            statBoard.magic_text = Label(statBoard.transform, "MagicStat");
            statBoard.range_text = Label(statBoard.transform, "RangeStat");
            statBoard.speed_text = Label(statBoard.transform, "SpeedStat");
            // The button is given a null target and method, so it is wired by hand: cheatMenu goes
            // on the button's own object with the player's stat and expGiver 50, and increaseExp
            // is added as a persistent listener.
            var cheat = Btn(addition.transform, "CheatButton", null, null).gameObject.Add<cheatMenu>(c => { c.PlayerStatScript = stat; c.expGiver = 50; });
            cheat.GetComponent<Button>().onClick.AddPersistentListener(cheat, "increaseExp");
            // The arrow is created directly under the canvas, outside the addition board it names;
            // uiPlayer keeps its object.
            ui.arrowDownAdditionBoard = Btn(canvas.transform, "AdditionArrow", ui, "slideAdditionBoard").gameObject;

            var dead = Ui("DeadScene", canvas.transform, false);
            ui.deadScene = dead;
            var deadPanel = Ui("Panel", dead.transform);
            // The dead panel gets an Animation whose clip is "dead"; the revive button calls
            // take_revive on playerStat, not on uiPlayer.
            deadPanel.Add<Animation>(a => a.clip = "dead");
            Label(deadPanel.transform, "Text", "You died");
            Btn(dead.transform, "ReviveButton", stat, "take_revive");

            // ---- the boards ----
            var treeBoard = Ui("SkillTreeBoard", canvas.transform, false);
            ui.skillTreeSystem = treeBoard;
            // The skill tree's content area goes to classController rather than to uiPlayer.
            classes.contentOfSkillTree = Ui("Content", treeBoard.transform);
            Btn(treeBoard.transform, "Close", ui, "CloseSkillTreeSystem");

            var listBoard = Ui("SkillListBoard", canvas.transform, false);
            ui.skilListBoard = listBoard;
            ui.content_skillListContent = Ui("Content", listBoard.transform);
            // This lookup succeeds only because BuildSkillListButton registered the prefab at the
            // start of Build.
            ui.skillListButton_Prefab = Prefab("SkillListButton");
            ui.skillListDetailBoard = Ui("DetailBoard", listBoard.transform, false);
            ui.skillListDetailIcon = Picture(ui.skillListDetailBoard.transform, "Icon");
            ui.skillListDetailTitle = Label(ui.skillListDetailBoard.transform, "Title");
            ui.skillListDetailContent = Label(ui.skillListDetailBoard.transform, "Text");
            // Four equip buttons named EquipZ to EquipV; each calls equibSkillListZXCV with its
            // key in lower case, "z" to "v", as the argument.
            foreach (var key in new[] { "z", "x", "c", "v" }) Btn(listBoard.transform, "Equip" + key.ToUpper(), ui, "equibSkillListZXCV", key);
            Btn(listBoard.transform, "Close", ui, "CloseSkillListBoard");

            // These four boards must exist before the three builders below, which read them from
            // ui; SkillUi reads gachaBoard and PartyUi reads partyMainBoard.
            ui.inventoryBoard = Ui("InventoryBoard", canvas.transform, false);
            ui.shoppingBoard = Ui("ShopBoard", canvas.transform, false);
            ui.gachaBoard = Ui("GachaBoard", canvas.transform, false);
            ui.partyMainBoard = Ui("PartyBoard", canvas.transform, false);
            InventoryUi.Build(player, ui, inv, shop);
            SkillUi.Build(player, ui, gacha);
            PartyUi.Build(player, ui, party, warn);

            // Register comes last, after every child and cross-reference above is in place.
            Register(player);
        }

        /// <summary>
        /// The row template for the skill list; its children are named isEquiped, icon and
        /// skillName, so renaming them changes what any lookup by those names finds.
        /// </summary>
        static void BuildSkillListButton()
        {
            var button = Ui("SkillListButton", null);
            button.Add<Button>();
            Picture(button.transform, "isEquiped", "EquippedFrame", false);
            Picture(button.transform, "icon");
            Label(button.transform, "skillName");
            button.Add<skillListButton>();
            Register(button);
        }
    }
}
