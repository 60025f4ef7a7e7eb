/*
 * Checks the frame-rate and draw-call counters by driving frames at a fixed FrameTime. It then
 * reads back the GUIText text and material colour the counters set, the FPSPrint label, and
 * whether a counter with no GUIText disables itself.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class CounterTests : EngineTest
    {
        /// <summary>At 32 frames a second (exact in floats) the counters show 32 and count the one shown renderer.</summary>
        [Fact]
        public void CountersShowTheirFigures()
        {
            // Each counter sits on its own GUIText object, because the assertions read the text
            // from the component on the counter's object.
            var fps = Make<GUIText>().gameObject.AddComponent<SC_FPSCounter>();
            fps.TextColor = Color.blue;
            Make<FPSPrint>();
            var calls = Make<GUIText>().gameObject.AddComponent<DrawCallCounter>();
            // Of the three renderers, one is shown, one is disabled and one is on an inactive
            // object; the expected "DrawCalls - 1" counts only the first.
            Make<MeshRenderer>();
            Make<MeshRenderer>().enabled = false;
            Make<MeshRenderer>(active: false);
            EngineHost.StartScene();
            // 1/32 is a power of two, so the frame time and its inverse 32 are exact; this gives
            // "32.00 FPS" without rounding noise.
            EngineHost.FrameTime = 1f / 32f;
            EngineHost.Run(1);

            Assert.Equal("32.00 FPS", fps.GetComponent<GUIText>().text);
            Assert.Equal("FPS - 32", fps.FPS_String);
            Assert.Equal(Color.blue, fps.GetComponent<GUIText>().material.color);
            Assert.Contains(GUI.Labels, l => l.text == "FPS: 32");
            Assert.Equal("DrawCalls - 1", calls.GetComponent<GUIText>().text);
            AssertNoExceptions();
        }

        /// <summary>The FPS colour bands: under 24 green, under 10 red.</summary>
        [Fact]
        public void LowFrameRatesShowGreenThenRed()
        {
            var fps = Make<GUIText>().gameObject.AddComponent<SC_FPSCounter>();
            EngineHost.StartScene();
            // A frame time of 1/20 gives 20 FPS, under 24, so the colour is green; 1/5 gives 5,
            // under 10, so it is red.
            EngineHost.FrameTime = 1f / 20f;
            EngineHost.Run(1);
            Assert.Equal(Color.green, fps.GetComponent<GUIText>().material.color);
            EngineHost.FrameTime = 1f / 5f;
            EngineHost.Run(1);
            Assert.Equal(Color.red, fps.GetComponent<GUIText>().material.color);
            Assert.Equal("FPS - 5", fps.FPS_String);
        }

        /// <summary>DrawCallCounter without a GUIText turns itself off instead of failing each frame.</summary>
        [Fact]
        public void DrawCallCounterWithoutTextTurnsOff()
        {
            var calls = Make<DrawCallCounter>();
            EngineHost.StartScene();
            EngineHost.Step();
            // One step is enough for the counter to find no GUIText and set enabled to false.
            Assert.False(calls.enabled);
            AssertNoExceptions();
        }
    }
}
