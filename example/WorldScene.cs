// Scene 1, the shared world, as the editor stored it. Scene PhotonViews carry fixed ids from 2 on
// (the lobby's roomManager has 1).
using Photon.Pun;
using UnityEngine;
using UnityEngine.EventSystems;
using static Example.Editor;

namespace Example
{
    static class WorldScene
    {
        public static void Build()
        {
            Obj("EventSystem").Add<EventSystem>();

            // gameManagerServer.Start spawns the local player at spawnPoint.position, so the spawn
            // point has to be assigned here, before Start runs; with no spawn point set, that call
            // would fail.
            var manager = Obj("GameManager").Add<gameManagerServer>();
            manager.spawnPoint = Obj("SpawnPoint", manager.transform, 0, 0).transform;

            // itemDrop.apply_item_id finds this list through FindObjectOfType and picks a dropped
            // item's icon by item_id.
            Obj("ItemListMaster").Add<itemListMaster>(m => m.itemList = Data.Items());
            Obj("SkillListMaster").Add<skillListMaster>(m => m.skillList = Data.SkillList());
            Obj("PartyListMaster").Add<partyListMaster>();
            Obj("AttackListMaster").Add<attackListMaster>();

            var test = Obj("testPhoton");
            test.Add<PhotonView>(v => v.viewIdValue = 2);
            test.Add<testPhoton>();

            // The dummy's fixed view id 3 lets RPCs sent to that id find the dummy in every
            // client's world.
            var dummy = Obj("Dummy", null, 4, 0, "enemy");
            dummy.Add<PhotonView>(v => v.viewIdValue = 3);
            dummy.Add<SpriteRenderer>(s => s.sprite = Art("Dummy"));
            Box(dummy, 1, 1, true);
            // Both hp values are set, so the dummy starts at full health, 1000 of 1000.
            dummy.Add<Dummy>(d => { d.maxHp = 1000; d.currentHp = 1000; });
            dummy.Add<showDamageText>(d => d.showDamagePos = Obj("damagePos", dummy.transform, 0, 1).transform);

            var door = Obj("TeleportDoor", null, -6, 0);
            Box(door, 1, 1, true);
            door.Add<teleportdoor>(d => d.teleportPosition = new Vector2(-12, 6));

            var hell = Obj("GameOverHell", null, 0, -8);
            hell.layer = Game.HellLayer;
            Box(hell, 6, 2, true);
            hell.Add<GameOverHell>();

            Enemies.Place();
            Npcs.Place();
            SkillUi.Place();
        }
    }
}
