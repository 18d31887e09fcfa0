// Scene 0, the lobby, as the editor stored it.
using Photon.Pun;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Example.Editor;

namespace Example
{
    /// <summary>
    /// Builds scene 0's objects directly, in the order the scene holds them.
    /// </summary>
    static class Lobby
    {
        public static void Build()
        {
            // The camera sits at z -10, looking at the z 0 plane where Obj places everything.
            var camera = Obj("Main Camera", null, 0, 0, "MainCamera").Add<Camera>();
            camera.transform.position = new Vector3(0, 0, -10);
            Obj("EventSystem").Add<EventSystem>();

            var background = Obj("Background");
            background.Add<SpriteRenderer>(s => s.sprite = Art("LobbyWall0"));
            // The background starts on LobbyWall0, the first of its three walls.
            background.Add<bgAnimationChangePicture>(b => b.bgWalls = new[] { Art("LobbyWall0"), Art("LobbyWall1"), Art("LobbyWall2") });
            // The empty name fires when the object appears; changePicture runs 3 s later and
            // repeats.
            AnimEvent(background.Add<Animator>(), "", 3f, "changePicture", loop: true);

            var root = Obj("RoomManager");
            // The room manager's view id is fixed at 1.
            root.Add<PhotonView>(v => v.viewIdValue = 1);
            var manager = root.Add<roomManager>();

            var picker = Ui("ClassPicker", root.transform);
            var choosing = picker.Add<choosingClass>();
            // The picker gets one entry per Data.Classes row, in the same order.
            choosing.classInfo = Data.ClassChooseInfo();
            choosing.class_index = Label(picker.transform, "ClassIndex");
            choosing.class_name = Label(picker.transform, "ClassName");
            choosing.class_detail = Label(picker.transform, "ClassDetail");
            choosing.class_stat = Label(picker.transform, "ClassStat");
            var images = Ui("Images", picker.transform);
            // The picker has seven image slots.
            choosing.images = new Image[7];
            for (int i = 0; i < 7; i++)
            {
                var img = Picture(images.transform, "ClassImg" + i);
                img.gameObject.Add<classChooseImg>();
                // Each image has a Lock child that starts disabled.
                Picture(img.transform, "Lock", "Lock").enabled = false;
                // Only image 3 gets the shake clip; index 3 is Ninja, the locked class in
                // Data.Classes.
                if (i == 3) img.gameObject.Add<Animation>(a => a.clip = "shake");
                choosing.images[i] = img;
            }
            // The arrows pass -1 and +1 to the same method.
            Btn(picker.transform, "LeftArrow", choosing, "changeCurrentIndexButton", -1);
            Btn(picker.transform, "RightArrow", choosing, "changeCurrentIndexButton", 1);

            var namePanel = Ui("EnterNamePanel", root.transform);
            Label(namePanel.transform, "Title", "Enter your name");
            manager.inputField = Ui("NameField", namePanel.transform).Add<TMP_InputField>();
            Btn(namePanel.transform, "StartButton", manager, "StartGame");
            manager.enternamePanel = namePanel;

            var connecting = Ui("ConnectingPanel", root.transform);
            Label(connecting.transform, "Text", "Connecting...");
            manager.connectingPanel = connecting;
            manager.bgVideo = background;
            manager.cam = camera.gameObject;

            // the hover boards: stat icons show the class board, race icons the race board
            var hover = Ui("HoverBoards", null).Add<onMouseOver>();
            hover.contents = new[] { "Melee: strength up close", "Magic: power of spells", "Range: aim from afar", "Human: even in all things", "Elf: quick and keen" };
            hover.sprites = new[] { Art("MeleeIcon"), Art("MagicIcon"), Art("RangeIcon"), Art("HumanIcon"), Art("ElfIcon") };
            hover.classBoard = Board(hover.transform, "ClassBoard");
            hover.raceBoard = Board(hover.transform, "RaceBoard");
            // Icons 0 to 2 are stat icons and 3 to 4 are race icons. Each passes its own index,
            // e.g. the Elf icon passes 4, the position of "Elf" in contents and of ElfIcon in
            // sprites.
            for (int i = 0; i < 5; i++)
            {
                bool isClass = i < 3;
                var icon = Picture(hover.transform, (isClass ? "StatIcon" : "RaceIcon") + i).gameObject;
                OnEvent(icon, EventTriggerType.PointerEnter, hover, isClass ? "ShowClassBoard" : "ShowRaceBoard", i);
                OnEvent(icon, EventTriggerType.PointerExit, hover, isClass ? "CancelClassBoard" : "CancelRaceBoard");
            }
        }

        /// <summary>
        /// A board starts inactive and holds a "content" label and an "icon" picture.
        /// </summary>
        static GameObject Board(Transform parent, string name)
        {
            var board = Ui(name, parent, false);
            Label(board.transform, "content");
            Picture(board.transform, "icon");
            return board;
        }
    }
}
