/*
 * Drives the "Toolkit" scene through the Game test harness to check the timeline toolkit: the
 * Director's playback controls and loop modes, how a Track plays its clips, the easing curves,
 * keyframe timelines and the events a PlayableEvent requests as its playhead crosses them. Most
 * tests use At to reach a point on the Director's six-second Track. They then advance a few frames
 * and compare Track.Progress, the fraction of the track played, against values worked out by hand.
 * The expected numbers hold if each frame advances the playhead by 0.02 seconds at speed 1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using ZenvaTix;
using ZenvaTix.Events;
using ZenvaTix.Events.Actions;
using ZenvaTix.Events.Animations;
using ZenvaTix.Events.Globals;

public class ToolkitTests
{
    /// <summary>
    /// Looked up by name on every access, so each read sees the Director in whatever scene the
    /// current Game loaded.
    /// </summary>
    static Director Director
    {
        get { return Game.Get<Director>("Director"); }
    }

    static Track Track
    {
        get { return Game.Get<Track>("Track"); }
    }

    /// <summary>
    /// Loads the toolkit scene and runs it to the given second of the Director's track.
    /// </summary>
    static Game At(float seconds)
    {
        var game = new Game("Toolkit");
        // The 0.001 margin stops float rounding from leaving elapsed time just under the target
        // and running to the 1000 limit.
        game.Until(() => Track.Progress * Track.Duration >= seconds - 0.001f, 1000);
        return game;
    }

    [Fact]
    public void TheDirectorRepeatsStopsPausesPlaysSkipsAndChangesSpeed()
    {
        var game = At(5.9f);
        Assert.Equal(6, Track.Duration);
        Assert.True(Director.HasState(DirectorState.Playing) && Director.HasState(DirectorState.GoingRight));
        // Default looping wraps the track: from 5.9 s, ten 0.02 s frames reach 6.1 s, which wraps
        // to 0.1 s, so progress is 0.1/6.
        game.Do("10");
        Assert.Equal(0.1f / 6, Track.Progress, 3);

        Director.Pause();
        game.Do("10");
        Assert.Equal(0.1f / 6, Track.Progress, 3);
        Assert.False(Director.HasState(DirectorState.Playing));
        Director.Play();
        // At speed 2, ten frames move 0.4 s, from 0.1 s to 0.5 s.
        Director.SetPlaybackSpeed(2);
        game.Do("10");
        Assert.Equal(0.5f / 6, Track.Progress, 3);
        // Stop both rewinds to the start and ends playback, unlike Pause, which kept the position.
        Director.Stop();
        Assert.Equal(0, Track.Progress);
        Assert.False(Director.IsPlaying);

        Director.Skip();
        Assert.Equal(1, Track.Progress);
        // With no looping, playing from the very end cannot advance, so progress stays at 1 and
        // the Director reports it completed to the right.
        Director.LoopMode = LoopMode.None;
        Director.Play();
        game.Do("5");
        Assert.Equal(1, Track.Progress);
        Assert.True(Director.HasState(DirectorState.CompletedRight));

        // MoveTo takes seconds here: 0.01 s at speed -1 runs out within the two frames and stops
        // at 0.
        Director.Playable.MoveTo(0.01f);
        Director.SetPlaybackSpeed(-1);
        game.Do("2");
        Assert.Equal(0, Track.Progress);
        Assert.True(Director.HasState(DirectorState.CompletedLeft));
    }

    [Fact]
    public void YoyoTurnsTheDirectorBackAtTheEnd()
    {
        var game = At(5.9f);
        Director.LoopMode = LoopMode.Yoyo;
        // From 5.9 s, 0.1 s reaches the end and the other 0.1 s comes back, so the position is
        // still 5.9 s but now moving left.
        game.Do("10");
        Assert.Equal(5.9f / 6, Track.Progress, 3);
        Assert.True(Director.HasState(DirectorState.GoingLeft));
        game.Do("10");
        Assert.Equal(5.7f / 6, Track.Progress, 3);
        // Moving left from 0.1 s, 0.2 s hits 0 after 0.1 s and bounces back to 0.1 s, heading
        // right again.
        Director.Playable.MoveTo(0.1f);
        game.Do("10");
        Assert.True(Director.HasState(DirectorState.GoingRight));
        Assert.Equal(0.1f / 6, Track.Progress, 3);
    }

    [Fact]
    public void ClipsEaseFromToAndFollowTheirKeyframesAndListenersApplyThem()
    {
        var game = At(0.5f);
        var camera = Game.Get<Camera2D>("Main Camera");
        Assert.Equal(1 - 0.875f, camera.FadeColor.a, 3);
        Assert.Equal(new Color(1, 0.5f, 0.5f, 1), Game.Get<Text>("Title").color);

        game.Until(() => Track.Progress * 6 >= 0.999f);
        Assert.Equal(0, Game.Get<Transform>("Box").position.x, 3);
        Assert.Equal(3 + 2 * 0.765625f, Game.Get<Transform>("Marker").position.y, 3);
        Assert.Equal(0.25f, Game.Get<AudioSource>("Main Camera").volume, 3);
        Assert.Equal(new Color(1, 0, 0, 1), Game.Get<SpriteRenderer>("Box").color);
        Assert.Equal(new Color(1, 0, 0, 1), Game.Get<Image>("Panel").color);
        Assert.Equal(90, Game.Get<Transform>("Box").rotation.eulerAngles.z, 1);
        game.Until(() => Track.Progress * 6 >= 1.499f);
        Assert.Equal(135, Game.Get<Transform>("Box").localEulerAngles.z, 1);

        // The Track plays its children one after another: the pulse starts after the sequence.
        game.Until(() => Track.Progress * 6 >= 2.999f);
        Assert.Equal(1, Game.Get<FloatFromToClip>("Volume").Progress);
        Assert.Equal(0.5f, Game.Get<FloatTimelinedClip>("Pulse").Progress, 3);
        Assert.Equal(1, Game.Get<AudioSource>("Speaker").volume, 3);
        game.Until(() => Track.Progress * 6 >= 4.499f);
        Assert.Equal(0.5f, Game.Get<DelayClip>("Delay").Value, 2);
        game.Until(() => Track.Progress * 6 >= 5.249f);
        var zoomed = Game.Get<FloatFromToClip>("Zoom").Progress;
        // Zoom interpolates PixelsToUnits from 32 toward 16 across its first half, and the
        // camera's orthographic size follows it, for example 360 / (2 × 32) = 5.625 at the start.
        Assert.Equal(32 - 16 * zoomed / 0.5f, camera.PixelsToUnits, 2);
        Assert.Equal(360 / (2 * camera.PixelsToUnits), Game.Get<Camera>("Main Camera").orthographicSize, 3);
    }

    [Fact]
    public void EachEasingRunsFromZeroToOneAndItsInMirrorsItsOut()
    {
        // Every member of Easing is checked, so a new easing must also map 0 to 0 and 1 to 1.
        foreach (Easing easing in Enum.GetValues(typeof(Easing)))
        {
            var function = easing.Function();
            Assert.Equal(0, function(0), 3);
            Assert.Equal(1, function(1), 3);
            var name = easing.ToString();
            if (name.EndsWith("InOut"))
            {
                Assert.Equal(0.5f, function(0.5f), 3);
            }
            else if (name.EndsWith("In") && !name.StartsWith("Elastic"))
            {
                // Swapping the trailing "In" for "Out" finds the partner curve, for example
                // QuadraticIn and QuadraticOut, and an In curve must equal 1 - Out(1 - t). Elastic
                // curves are left out of this check.
                var outward = ((Easing)Enum.Parse(typeof(Easing), name.Substring(0, name.Length - 2) + "Out")).Function();
                Assert.Equal(1 - outward(0.7f), function(0.3f), 3);
            }
        }
        Assert.Equal(0.25f, Easing.QuadraticIn.Function()(0.5f), 5);
        // BackIn dips below zero early on, so easings are not confined to the 0 to 1 range between
        // the ends.
        Assert.True(Easing.BackIn.Function()(0.2f) < 0);
    }

    [Fact]
    public void ATimelineSortsItsKeyframesStartsAtZeroAndKeepsOneOfEachTime()
    {
        new Game("Toolkit");
        var go = new GameObject("Keys");
        foreach (var (time, value) in new[] { (2f, 20f), (0.5f, 5f), (1f, 10f), (2f, 30f) })
        {
            var key = new GameObject("Key").AddComponent<FloatKeyframe>();
            key.Time = time;
            key.Value = value;
            key.transform.parent = go.transform;
        }
        var clip = go.AddComponent<FloatTimelinedClip>();
        var timeline = go.GetComponent<FloatTimeline>();
        // The two keys at 2 s count once, leaving three keyframes, and the duration is the last
        // key's time.
        Assert.Equal(3, timeline.Count);
        Assert.Equal(2, timeline.Duration);
        // The values hold if the earliest key is treated as time 0 and the later key at 2 s (value
        // 30) is kept: 0.5 s lies halfway between (0, 5) and (1, 10), giving 7.5, and 1.5 s lies
        // halfway between (1, 10) and (2, 30), giving 20.
        clip.MoveTo(0.5f);
        Assert.Equal(7.5f, clip.Value, 3);
        clip.MoveTo(1.5f);
        Assert.Equal(20, clip.Value, 3);

        // A single keyframe gives its own value.
        var single = new GameObject("Single");
        var only = new GameObject("Key").AddComponent<FloatKeyframe>();
        only.Value = 4;
        only.transform.parent = single.transform;
        var still = single.AddComponent<FloatTimelinedClip>();
        still.Step(0.02f);
        Assert.Equal(4, still.Value);
    }

    [Fact]
    public void APlayableEventRequestsWhatItCrossesForwardBackwardAndAcrossLoops()
    {
        var game = new Game("Toolkit");
        var fired = new List<string>();
        var clip = new GameObject("Clip").AddComponent<DelayClip>();
        var events = clip.gameObject.AddComponent<PlayableEvent>();
        events.Items = new[] { Item(0.25f, "a", fired), Item(0.75f, "b", fired) };
        clip.Listeners = new PlayableListener[] { events };
        // Each Step is followed by a one-frame Do before fired is read.
        game.Do("1");

        clip.Step(0.5f);
        game.Do("1");
        Assert.Equal("a", string.Concat(fired));
        // Going back from 0.5 to 0.1 crosses 0.25 again, so stepping backward also requests what
        // it passes.
        clip.Step(-0.4f);
        game.Do("1");
        Assert.Equal("aa", string.Concat(fired));
        // From 0.1 to 0.8 both items are crossed, adding "ab".
        clip.Step(0.7f, LoopMode.Repeat);
        game.Do("1");
        Assert.Equal("aaab", string.Concat(fired));
        fired.Clear();
        // A full lap from 0.8 crosses each item once. Going backward a lap also yields "ab", so
        // the test expects item order rather than crossing order.
        clip.Step(1, LoopMode.Repeat);
        game.Do("1");
        Assert.Equal("ab", string.Concat(fired));
        fired.Clear();
        clip.Step(-1, LoopMode.Repeat);
        game.Do("1");
        Assert.Equal("ab", string.Concat(fired));

        // A Yoyo bounce requests only what the playhead crossed on its way to the end and back.
        clip.MoveTo(0.7f);
        game.Do("1");
        // Clearing after MoveTo's frame leaves anything MoveTo itself requested out of the check.
        fired.Clear();
        clip.Step(0.4f, LoopMode.Yoyo);
        game.Do("1");
        // From 0.7 the playhead passes 0.75, hits 1 and returns to 0.9 without passing 0.75 again,
        // so "b" fires once.
        Assert.Equal("b", string.Concat(fired));
        clip.MoveTo(0.3f);
        game.Do("1");
        fired.Clear();
        clip.Step(-0.4f, LoopMode.Yoyo);
        game.Do("1");
        Assert.Equal("a", string.Concat(fired));
    }

    /// <summary>
    /// Wraps a Generic requestable that appends name to fired when requested, so the order of
    /// requests can be read from the list.
    /// </summary>
    static PlayableEventItem Item(float time, string name, List<string> fired)
    {
        var action = ToolkitPartsTests.Generic(name, () => fired.Add(name));
        return new PlayableEventItem { Time = time, Requestables = new Requestable[] { action } };
    }
}
