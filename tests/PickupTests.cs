using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Puts pooled objects in the runner's way, as ObjectNode does.</summary>
    static class Way
    {
        /// <summary>A free pooled object of that name.</summary>
        public static GameObject Pooled(string name)
        {
            Transform pool = ObjectManager.Instance.ParentGamePrefab;
            for (int i = 0; i < pool.childCount; i++)
            {
                Transform t = pool.GetChild(i);
                if (!t.gameObject.activeSelf && t.name == name + "(Clone)")
                    return t.gameObject;
            }
            return null;
        }

        /// <summary>A Power_Set made as ObjectManager makes its pool: 0 turbo, 1 2x, 2 shield, 3 magnet, 5 health kit.</summary>
        public static GameObject Power(int index)
        {
            var set = (GameObject)Object.Instantiate(ObjectManager.Instance.Power_Set);
            set.GetComponent<PowerUp_Controller>().CreatePower(index);
            return set;
        }

        public static GameObject Ahead(GameObject go, float z = 4f, float x = 0f)
        {
            Vector3 at = Player_Controller.Instance.transform.position;
            go.transform.position = new Vector3(at.x + x, 0f, at.z + z);
            go.SetActive(true);
            return go;
        }
    }

    public class PickupTests : SceneTest
    {
        /// <summary>A coin in the lane counts, sounds and hides; an arc laid ahead takes pooled coins and sounds its own.</summary>
        [Fact]
        public void CoinsInTheLaneCountSoundAndHide()
        {
            StartRun();
            GameObject coin = Way.Ahead(Way.Pooled("Coin"));
            var arc = Way.Ahead(new GameObject("CoinArc"), 25f).AddComponent<CoinChain_Controller>();
            Do("wait 0.2");
            Assert.Equal(7, arc.CoinChain.Length);
            Assert.All(arc.CoinChain, c => Assert.Same(ObjectManager.Instance.ParentGamePrefab, c.parent));
            Assert.True(arc.CoinChain[3].position.y > arc.CoinChain[0].position.y + 2f);

            Do("wait 2");
            SoundManager sound = SoundManager.Instance;
            var played = sound.GetComponent<AudioSource>().Played;
            int coins = GameManager.Instance.Coins_Local;
            Assert.False(coin.activeSelf);
            Assert.False(arc.CoinChain[0].gameObject.activeSelf);
            Assert.Contains(sound.ArchCoinSound, played);
            Assert.Equal(coins, played.Count(c => c == sound.CoinSound || c == sound.ArchCoinSound));
            Assert.Equal(coins, PlayerPrefs.GetInt("M01_TotalCoins_400"));
            AssertNoExceptions();
        }
    }
}
