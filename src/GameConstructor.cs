using UnityEngine;

namespace CyneVik.GameConstructor
{
    /// <summary>
    /// The game's settings, set on one object in the first scene.
    /// </summary>
    public class GameConstructor : SingletonPrefab<GameConstructor>
    {
        public Sprite[] playerCars;
        public int[] costPlayerCars;
        public Sprite[] trafficCars;
        public Sprite coinSprite;
        public AudioClip[] musicMain;
        public bool godmode;
    }
}
