using System.Collections;
using System.Collections.Generic;
using U3dUtils;
using UnityEngine;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// The frame loop drives the runtime: CDelay timers and coroutines.
    /// </summary>
    public class RuntimeTests
    {
        public RuntimeTests()
        {
            Frames.Boot();
        }

        class Waiter : MonoBehaviour
        {
            public List<int> frames = new List<int>();

            public IEnumerator WaitThenMark(float seconds)
            {
                frames.Add(Time.frameCount);
                yield return new WaitForSeconds(seconds);
                frames.Add(Time.frameCount);
            }
        }

        [Fact]
        public void CDelay_FiresOnTheFrameItsTimeFallsIn_FrameDelayAfterItsFrames_CoroutineAfterItsWait()
        {
            int timeFrame = 0, frameFrame = 0;
            CDelay.Delay(0.2f, false, null).onCallback = d => timeFrame = Time.frameCount;
            CDelay.DelayFrame(10).onCallback = d => frameFrame = Time.frameCount;
            var waiter = new GameObject("waiter").AddComponent<Waiter>();
            waiter.StartCoroutine(waiter.WaitThenMark(0.5f));

            EngineLoop.RunFrames(20);

            // one frame is 1/30 s: 0.2 s falls in frame 6
            Assert.Equal(6, timeFrame);
            Assert.Equal(10, frameFrame);
            Assert.Equal(new List<int> { 0, 15 }, waiter.frames);
        }

        [Fact]
        public void CDelay_LoopsKeysAndBreaks()
        {
            var counts = new List<int>();
            var loop = CDelay.Delay(0.1f, 3, "loop");
            loop.onCallback = d => counts.Add(d.currLoopCount);
            EngineLoop.RunFrames(12);
            Assert.Equal(new List<int> { 1, 2, 3 }, counts);
            Assert.False(CDelay.HasKey("loop"));

            // a new delay under the same key breaks the old one; RemoveDelay breaks the new one
            var broken = new List<string>();
            bool fired = false;
            CDelay.Delay(1f, false, "k").onBreakCallback = d => broken.Add("first");
            var second = CDelay.Delay(1f, false, "k");
            second.onBreakCallback = d => broken.Add("second");
            second.onCallback = d => fired = true;
            CDelay.RemoveDelay("k");
            EngineLoop.RunFrames(40);
            Assert.Equal(new List<string> { "first", "second" }, broken);
            Assert.False(fired);

            // a delay tied to an object breaks when the object is destroyed
            var go = new GameObject("owner");
            bool ownerBroken = false;
            CDelay.Delay(1f).SetCallGo(go.transform).onBreakCallback = d => ownerBroken = true;
            Object.Destroy(go);
            EngineLoop.RunFrames(2);
            Assert.True(ownerBroken);

            // Wait with the same key gives the running delay, isReset starts its time again
            var wait = CDelay.Wait(0.5f, "w", false);
            EngineLoop.RunFrames(9);
            Assert.Same(wait, CDelay.Wait(0.5f, "w", true));
            bool waited = false;
            wait.onCallback = d => waited = true;
            EngineLoop.RunFrames(14);
            Assert.False(waited);
            EngineLoop.RunFrames(1);
            Assert.True(waited);
        }
    }
}
