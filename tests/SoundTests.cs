/*
 * Taps the menu's sound button, relaunches the engine with saved prefs kept, and checks that
 * clicks stay silent and music muted until a second tap restores both.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class SoundTests : SceneTest
    {
        /// <summary>The sound button silences sounds and music, the choice outlives a restart, and a second tap brings them back.</summary>
        [Fact]
        public void SoundButtonSwitchesSoundAndMusicAndIsKept()
        {
            ToMenu();
            Do("click MainUI_Controller OnClick_SoundButton");
            // Keeping PlayerPrefs means the muted state after this reset can only come from what
            // the first tap saved.
            EngineHost.Reset(keepPrefs: true);
            ToMenu();
            var clicks = SoundManager.Instance.GetComponent<AudioSource>();
            var music = MusicManager.Instance.GetComponent<AudioSource>();
            // This click only probes sound, played or not.
            Do("click MainUI_Controller OnClick_LeaderBoard");
            Assert.Empty(clicks.Played);
            Assert.True(music.mute);

            Do("click MainUI_Controller OnClick_SoundButton");
            Do("click MainUI_Controller OnClick_LeaderBoard");
            Assert.Single(clicks.Played);
            Assert.True(music.isPlaying && !music.mute);
            AssertNoExceptions();
        }
    }
}
