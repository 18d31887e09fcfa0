// The NPCs of scene 1: the seller, the gachaer and the dialoger.
namespace Example
{
    static class Npcs
    {
        public static void Place() { }
    }
}
