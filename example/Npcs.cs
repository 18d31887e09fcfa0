// The NPCs of scene 1: the seller and the dialoger (the gachaer is placed with the skills' UI).
using UnityEngine;
using static Example.Editor;

namespace Example
{
    static class Npcs
    {
        /// <summary>
        /// The elder's dialog lines, handed as one array to the dialoger's contentText below, in
        /// this order.
        /// </summary>
        public static readonly string[] Lines =
        {
            "Welcome to the village, traveller.",
            "The seller up the road has food and arms.",
            "Mind the pit to the south. Farewell!",
        };

        public static void Place()
        {
            var shop = Obj("Seller", null, -3, 3);
            shop.Add<SpriteRenderer>(s => s.sprite = Art("Seller"));
            Box(shop, 2, 2, true);
            // Eight entries for item ids 1 to 8; items 7 and 8 are given amounts 5 and 3, and all
            // the others 1.
            shop.Add<seller>(s => s.shoppingList = new[]
            {
                new shoppingStruct { item_id = 1, amount = 1 },
                new shoppingStruct { item_id = 2, amount = 1 },
                new shoppingStruct { item_id = 3, amount = 1 },
                new shoppingStruct { item_id = 4, amount = 1 },
                new shoppingStruct { item_id = 5, amount = 1 },
                new shoppingStruct { item_id = 6, amount = 1 },
                new shoppingStruct { item_id = 7, amount = 5 },
                new shoppingStruct { item_id = 8, amount = 3 },
            });

            // The dialog canvas and its children are created here, before the elder, so that the
            // finished canvas can be handed to the dialoger.
            var canvas = Ui("DialogCanvas", null, false);
            Picture(canvas.transform, "Box", "DialogBox");
            Picture(canvas.transform, "talkerImg", null, false);
            // board is nested in Frame, which is nested in the canvas, so the NameText and
            // ContentText labels sit three levels below the canvas.
            var board = Ui("board", Ui("Frame", canvas.transform, false).transform).transform;
            Label(board, "NameText");
            Label(board, "ContentText");

            var npc = Obj("Elder", null, -3, -3);
            npc.Add<SpriteRenderer>(s => s.sprite = Art("Elder"));
            Box(npc, 2, 2, true);
            // The elder's own AudioSource becomes the dialoger's sound effect, so the sound plays
            // from the elder's object.
            var voice = npc.Add<AudioSource>();
            npc.Add<dialoger>(d =>
            {
                d.NPC_name = "Elder";
                d.contentText = Lines;
                d.dialogCanvas = canvas;
                d.talker_sprite = Art("ElderPortrait");
                d.dialogSoundEffect = voice;
            });
        }
    }
}
