// The enemies: the "Enemy" prefab, its shot, and enemy_master with its points in scene 1.
namespace Example
{
    static class Enemies
    {
        public static void Build() { }

        public static void Place() { }
    }
}
