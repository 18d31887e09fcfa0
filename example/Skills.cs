// The skills' prefabs, each under its script's name, and the prefabs they spawn.
namespace Example
{
    static class Skills
    {
        public static void Build() { }
    }
}
