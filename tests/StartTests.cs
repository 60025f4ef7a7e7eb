/*
 * Drives the start scene through its singletons to check the staged loading, the tip shown on each
 * launch, the menu camera's swipes across six characters, and the first-play tutorial. Most steps
 * go through SceneTest's Do commands. Relaunch resets the engine but keeps PlayerPrefs, so state
 * saved on one launch, such as the tip index and the tutorial count, carries into the next.
 */
using System.Collections.Generic;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class StartTests : SceneTest
    {
        /// <summary>
        /// Counts as shown only if the object is active and its dfPanel reports itself visible.
        /// </summary>
        static bool Shown(GameObject panel) => panel.activeSelf && panel.GetComponent<dfPanel>().IsVisible;

        /// <summary>
        /// Index of the fully opaque tip, or -1 if none is.
        /// </summary>
        static int ShownTip() => GameLoader.Instance.TipPanelList.FindIndex(tip => tip.Opacity == 1f);

        /// <summary>
        /// Indices of the character buttons, among the first six, whose objects are active.
        /// </summary>
        static int[] ShownButtons() =>
            Enumerable.Range(0, 6).Where(i => PlayerManager.Instance.Player_Button_List[i].activeSelf).ToArray();

        static void Relaunch()
        {
            // Keeping prefs makes this behave like a restart of the game, not a first install.
            EngineHost.Reset(keepPrefs: true);
            Scene.Build();
        }

        /// <summary>Parts enabled in turn as each loads, the bar counting them, a tip; then the locked menu and the intro.</summary>
        [Fact]
        public void LoadingEnablesPartsInTurnThenAsksForTheMenuAndPlaysTheIntro()
        {
            Scene.Build();
            var loader = GameLoader.Instance;
            var parts = loader.EnableList;
            var main = parts.OfType<MainManager>().Single();
            // Tracks the loader's parts that begin inactive, together with MainManager's own list.
            var waiting = parts.Where(p => !p.gameObject.activeSelf).Concat(main.EnableList).ToList();
            var order = new List<MyLoader>();
            // Steps at most 600 frames, stopping as soon as the loader reports loaded.
            for (int frame = 0; frame < 600 && !loader.IsLoaded; frame++)
            {
                EngineHost.Step();
                // Finds the parts that became active this frame and have not been recorded yet.
                foreach (var part in waiting.Where(p => p.gameObject.activeSelf).Except(order).ToList())
                {
                    var list = parts.Contains(part) ? parts : main.EnableList;
                    // A part may only be enabled once every earlier entry in its own list has
                    // loaded.
                    Assert.True(list.TakeWhile(p => p != part).All(p => p.IsLoaded));
                    order.Add(part);
                }
                // The bar may never count more than the run of leading parts that have loaded.
                Assert.True(loader.progressBar.Value <= parts.TakeWhile(p => p.IsLoaded).Count());
            }
            // MainManager's parts must have been enabled in the same order as its list.
            Assert.Equal(main.EnableList, order.Intersect(main.EnableList));
            Assert.True(main.EnableList.All(p => p.gameObject.activeSelf) && main.IsLoaded);
            Assert.Equal(parts.Count, loader.progressBar.Value);
            Assert.Equal(0, ShownTip());
            // Unity's == reports a destroyed object as null, so this checks the splash was
            // destroyed.
            Assert.True(loader.SplashScreen == null);

            var dialogs = UserPopUp.Instance.UserDialog_List;
            // Exactly one dialog, index 7, is shown.
            Assert.Equal(new[] { 7 }, Enumerable.Range(0, dialogs.Count).Where(i => Shown(dialogs[i])));
            Assert.True(Shown(GameManager.Instance.Container_PauseMenu) && Shown(GameOver_Controller.Instance.MainObject));
            Assert.False(MainUI_Controller.Instance.MainObject.activeSelf);
            Assert.True(PlayerManager.Instance.StartAnimator.isPlaying);
            AssertNoExceptions();
        }

        /// <summary>Each launch shows the next tip, back to the first after the last.</summary>
        [Fact]
        public void TipsTurnRoundOverLaunches()
        {
            var tips = new List<int>();
            for (int launch = 0; launch < 4; launch++)
            {
                Relaunch();
                Do("wait 2");
                tips.Add(ShownTip());
            }
            // Over four launches the expected tips wrap after index 2 back to 0.
            Assert.Equal(new[] { 0, 1, 2, 0 }, tips);
        }

        /// <summary>After the intro a swipe moves the menu camera over to the next character and shows its button.</summary>
        [Fact]
        public void SwipesAfterTheIntroTurnTheMenuCameraToTheNextCharacter()
        {
            ToMenu();
            var players = PlayerManager.Instance;
            var camera = MMCamera_Controller.Instance.transform;
            float fromZ = camera.position.z, toZ = players.PlayerList[1].transform.position.z;
            Do("swipe left");
            // The first swipe comes during the intro and must not change the selection.
            Assert.Equal(0, players.getSelectedIndex());
            Do("wait 5");
            Do("swipe left");
            Do("wait 0.2");
            // Partway through, the camera lies strictly between the start and the target with a
            // 0.1 margin, so it glides rather than jumping.
            Assert.InRange(camera.position.z, fromZ + 0.1f, toZ - 0.1f);
            Do("wait 1");
            // Compared to three decimal places.
            Assert.Equal(toZ, camera.position.z, 3);
            Assert.Equal(players.PlayerList[1].transform.position.x + 4f, camera.position.x, 3);
            Assert.Equal(new[] { 1 }, ShownButtons());
            AssertNoExceptions();
        }

        /// <summary>Left swipes go round the ring of six characters one way, right swipes the other, both back to the first.</summary>
        [Fact]
        public void SwipesGoRoundTheCharacterRing()
        {
            ToMenu();
            Do("wait 5");
            // Each pair is a swipe and the indices it must visit in turn. Left starts from 0 and
            // ends back at 0, so the right ring also starts from 0.
            foreach (var (swipe, ring) in new[] { ("swipe left", new[] { 1, 3, 5, 4, 2, 0 }), ("swipe right", new[] { 2, 4, 5, 3, 1, 0 }) })
                foreach (int index in ring)
                {
                    Do(swipe);
                    Assert.Equal(index, PlayerManager.Instance.getSelectedIndex());
                    Assert.Equal(new[] { index }, ShownButtons());
                }
        }

        /// <summary>The first Play shows the tutorial; Continue runs with the swipe hints, then Play runs directly.</summary>
        [Fact]
        public void FirstPlayShowsTheTutorialWhoseHintsMarkItShown()
        {
            ToMenu();
            var tutorial = Tutorials_Controller.Instance;
            Do("click MainUI_Controller OnClick_PlayButton");
            Assert.True(Shown(tutorial.MainObject));
            Assert.False(GameManager.Instance.IsPlayerRunning);
            Do("click Tutorials_Controller OnClick_Continue_to_Play");
            Assert.False(tutorial.MainObject.activeSelf);
            Do("wait 1");
            Assert.True(GameManager.Instance.IsPlayerRunning);
            // Continue alone does not count the tutorial as shown.
            Assert.Equal(0, GameManager.Instance.TutorialsShownCount());
            var hints = new[] { tutorial.Panel_Swipe_Left, tutorial.Panel_Swipe_Right, tutorial.Panel_Swipe_Up, tutorial.Panel_Swipe_Down };
            var seen = new List<GameObject>();
            // 480 frames, giving the hints time to appear.
            for (int frame = 0; frame < 16 * 30; frame++)
            {
                EngineHost.Step();
                // Records each hint once, on the first frame it is active, so seen ends up in
                // order of first appearance.
                seen.AddRange(hints.Where(h => h.activeInHierarchy && !seen.Contains(h)));
            }
            // The hints must appear in the order left, right, up, down.
            Assert.Equal(hints, seen);
            Assert.False(tutorial.Panel_Swipe_Parent.activeSelf);
            Assert.Equal(1, GameManager.Instance.TutorialsShownCount());

            // Prefs survive the relaunch, so the stored count of 1 suppresses the tutorial.
            Relaunch();
            Do("wait 12");
            Do("click MainUI_Controller OnClick_PlayButton");
            Do("wait 2");
            Assert.False(Tutorials_Controller.Instance.MainObject.activeSelf);
            Assert.True(GameManager.Instance.IsPlayerRunning);
            AssertNoExceptions();
        }
    }
}
